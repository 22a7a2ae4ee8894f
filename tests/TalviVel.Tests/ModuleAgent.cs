using System;
using Autofac;
using TalviVel.UI.Shared.Business;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.DataAccess;

namespace TalviVel.Tests
{
    internal static class ModuleAgent
    {
        /// <summary>
        /// The agent of that kind, as the business module's factory function builds it.
        /// </summary>
        internal static IAgent Create(Type kind, IAgentAccess agentAccess, SystemInfo systemInfo)
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule<SharedBusinessRegistrationModule>();
            return builder.Build().Resolve<Func<Type, IAgentAccess, SystemInfo, IAgent>>()(kind, agentAccess, systemInfo);
        }
    }
}
