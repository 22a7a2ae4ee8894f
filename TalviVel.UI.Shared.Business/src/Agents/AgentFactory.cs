/*
 * Builds an agent object for a channel. It reads the agent's system information once, picks the
 * interface that matches the kind of agent reported, and lets the injected delegate create the
 * instance. The factory names no concrete class itself; which class implements each interface is
 * left to the delegate.
 */
using System;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.DataAccess;

namespace TalviVel.UI.Shared.Business.Agents
{
    public interface IAgentFactory
    {
        IAgent Create(IAgentAccess agentAccess);
    }

    /// <summary>
    /// Builds the agent of the kind the agent's system information names.
    /// </summary>
    public class AgentFactory : IAgentFactory
    {
        private readonly Func<Type, IAgentAccess, SystemInfo, IAgent> createAgent;

        public AgentFactory(Func<Type, IAgentAccess, SystemInfo, IAgent> createAgent)
        {
            this.createAgent = createAgent;
        }

        public IAgent Create(IAgentAccess agentAccess)
        {
            // This is the only call the factory makes on the channel, and the same SystemInfo is
            // handed to the new agent.
            var systemInfo = new SystemInfo(agentAccess.GetSystemInformation());
            return createAgent(GetAgentKind(systemInfo.AgentType), agentAccess, systemInfo);
        }

        private static Type GetAgentKind(AgentType agentType)
        {
            switch (agentType)
            {
                case AgentType.VSphere:
                    return typeof(IVsphereAgent);
                case AgentType.Cluster:
                    return typeof(IClusterAgent);
                case AgentType.Desktop:
                    return typeof(IDesktopAgent);
                case AgentType.HyperV:
                    return typeof(IHyperVAgent);
                // Any other agent type falls back to the plain IAgent.
                default:
                    return typeof(IAgent);
            }
        }
    }

    public interface IAgentUpgradeChecker
    {
    }

    public class AgentUpgradeChecker : IAgentUpgradeChecker
    {
    }
}
