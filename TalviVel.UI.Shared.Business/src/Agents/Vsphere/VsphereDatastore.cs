/*
 * Wraps a datastore record from the agent's SOAP reply and reads its id and name from it on each
 * access; the constructor refuses null, so the getters always have a record.
 */
using System;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Agents.Vsphere
{
    /// <summary>
    /// A datastore of the vSphere host an appliance agent protects.
    /// </summary>
    [Serializable]
    public class VsphereDatastore : BusinessObject
    {
        private readonly Datastore soapObject;

        internal VsphereDatastore(Datastore datastore)
        {
            if (datastore == null)
            {
                throw new ArgumentNullException("datastore");
            }
            this.soapObject = datastore;
        }

        public string Id { get { return soapObject.id; } }

        public string Name { get { return soapObject.name; } }
    }
}
