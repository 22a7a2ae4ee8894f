using System.Collections.ObjectModel;
using System.Linq;
using TalviVel.UI.Shared.Business.Agents.Vsphere;
using TalviVel.UI.Shared.DataAccess;

namespace TalviVel.UI.Shared.Business.Agents
{
    /// <summary>
    /// A vSphere appliance agent.
    /// </summary>
    public partial class VsphereAgent : AbstractAgent, IVsphereAgent
    {
        public VsphereAgent(IAgentAccess agentAccess, SystemInfo systemInfo)
            : base(agentAccess, systemInfo)
        {
        }

        public ReadOnlyCollection<VsphereDatastore> LoadVsphereDatastoreCollection(string filter)
        {
            return agentAccess.LoadVsphereDatastores(filter).Select(d => new VsphereDatastore(d)).ToList().AsReadOnly();
        }

        /// <summary>
        /// The agent's SupportSingleVMMount option; false when the agent doesn't know it.
        /// </summary>
        public bool SupportSingleVMMount()
        {
            return AgentFeatures.GetBooleanFeatureOption("SupportSingleVMMount");
        }
    }
}
