// Stand-in for System.Management.ManagementObject, ManagementObjectCollection, PropertyDataCollection
// and PropertyData: one WMI class instance of WmiRepository and its property values.
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
    /// <summary>One instance of a WMI class.</summary>
    public class ManagementObject
    {
        private readonly string className;

        internal ManagementObject(string className, IDictionary<string, object> properties)
        {
            this.className = className;
            this.Properties = new PropertyDataCollection(properties);
        }

        /// <summary>Gets the instance's properties.</summary>
        public PropertyDataCollection Properties { get; }

        internal List<ManagementObject> Related { get; } = new List<ManagementObject>();

        /// <summary>Gets the instances of <paramref name="relatedClass"/> associated with this one.</summary>
        public ManagementObjectCollection GetRelated(string relatedClass)
        {
            return new ManagementObjectCollection(this.Related.FindAll(r => r.IsOfClass(relatedClass)));
        }

        internal bool IsOfClass(string name)
        {
            return string.Equals(this.className, name, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>The instances a query or GetRelated returned.</summary>
    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            this.items = items;
        }

        public IEnumerator GetEnumerator()
        {
            return this.items.GetEnumerator();
        }
    }

    /// <summary>The properties of an instance.</summary>
    public class PropertyDataCollection : IEnumerable
    {
        private readonly List<PropertyData> items = new List<PropertyData>();

        internal PropertyDataCollection(IDictionary<string, object> properties)
        {
            foreach (var pair in properties)
            {
                this.items.Add(new PropertyData(pair.Key, pair.Value));
            }
        }

        public IEnumerator GetEnumerator()
        {
            return this.items.GetEnumerator();
        }
    }

    /// <summary>One named property value.</summary>
    public class PropertyData
    {
        internal PropertyData(string name, object value)
        {
            this.Name = name;
            this.Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }
}
