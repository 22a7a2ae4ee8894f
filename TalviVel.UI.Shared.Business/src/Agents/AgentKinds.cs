using System.Collections.ObjectModel;
using TalviVel.UI.Shared.Business.Agents.Vsphere;

namespace TalviVel.UI.Shared.Business.Agents
{
    /// <summary>
    /// An agent on a desktop machine.
    /// </summary>
    public interface IDesktopAgent : IAgent
    {
    }

    /// <summary>
    /// An agent on a cluster.
    /// </summary>
    public interface IClusterAgent : IAgent
    {
    }

    /// <summary>
    /// An agent on a Hyper-V host.
    /// </summary>
    public interface IHyperVAgent : IAgent
    {
    }

    /// <summary>
    /// A vSphere appliance agent.
    /// </summary>
    public interface IVsphereAgent : IAgent
    {
        /// <summary>
        /// The datastores of the vSphere host whose name contains the filter; all for null.
        /// </summary>
        ReadOnlyCollection<VsphereDatastore> LoadVsphereDatastoreCollection(string filter);

        /// <summary>
        /// Whether the agent can mount a single VM from a safeset.
        /// </summary>
        bool SupportSingleVMMount();
    }
}
