using TalviVel.UI.Shared.DataAccess;

namespace TalviVel.UI.Shared.Business.Agents
{
    /// <summary>
    /// An agent together with its channel, as the decorators see it.
    /// </summary>
    public partial interface IAgentAPIInternal : IAgent
    {
        IAgentAccess AgentAccess { get; }
    }
}
