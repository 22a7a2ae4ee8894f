/*
 * Defines concrete agent classes for server, cluster, desktop and Hyper-V agents. Each constructor
 * only passes its channel and system information to AbstractAgent, whose null checks apply.
 * NormalAgent implements no kind interface, so a type check for any kind fails on it.
 */
using TalviVel.UI.Shared.DataAccess;

namespace TalviVel.UI.Shared.Business.Agents
{
    /// <summary>
    /// An agent on a server.
    /// </summary>
    public partial class NormalAgent : AbstractAgent
    {
        public NormalAgent(IAgentAccess agentAccess, SystemInfo systemInfo)
            : base(agentAccess, systemInfo)
        {
        }
    }

    public partial class ClusterAgent : AbstractAgent, IClusterAgent
    {
        public ClusterAgent(IAgentAccess agentAccess, SystemInfo systemInfo)
            : base(agentAccess, systemInfo)
        {
        }
    }

    public partial class DesktopAgent : AbstractAgent, IDesktopAgent
    {
        public DesktopAgent(IAgentAccess agentAccess, SystemInfo systemInfo)
            : base(agentAccess, systemInfo)
        {
        }
    }

    public partial class HyperVAgent : AbstractAgent, IHyperVAgent
    {
        public HyperVAgent(IAgentAccess agentAccess, SystemInfo systemInfo)
            : base(agentAccess, systemInfo)
        {
        }
    }
}
