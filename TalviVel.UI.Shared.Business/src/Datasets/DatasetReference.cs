/*
 * Wraps a dataset id string so that references compare, hash and print by that id alone, with ==
 * and != routed through the same comparison.
 */
using System;

namespace TalviVel.UI.Shared.Business.Datasets
{
    public class DatasetReference : BusinessObject
    {
        private string datasetId; 

        internal DatasetReference(String datasetId)
        {
            this.datasetId = datasetId;
        }

        internal String Id { 
            get { return this.datasetId; } 
        }

        public override bool Equals(object obj)
        {
            // Null and objects that are not a DatasetReference become null here, so they compare
            // unequal.
            DatasetReference otherDatasetRef = obj as DatasetReference;
            if (otherDatasetRef == null)
                return false;
            return this.datasetId == otherDatasetRef.datasetId;
        }

		public static bool operator ==(DatasetReference one, DatasetReference two) 
		{ 
			// The casts to Object stop this from calling the overloaded operator again, and they
			// catch the same instance or two nulls.
			if ((Object)one == (Object)two)
				return true; 
			if ((Object)one == null || (Object)two == null)
				return false; 
			return one.Equals(two); 
		} 
		public static bool operator !=(DatasetReference one, DatasetReference two) { return !(one == two); } 

        public override int GetHashCode()
        {
            // Hashing the id keeps the hash in step with Equals.
            return this.datasetId.GetHashCode();
        }

        public override String ToString()
        {
            return this.datasetId;
        }
    }
}
