/*
 * An Autofac module registers the retention repository, the agent types, a retention-upload
 * decorator and a configuration wrapper. Agents are created through a registered factory delegate
 * that takes an interface type plus per-call access and system info. The delegate resolves an
 * IAgent keyed by that type. For the normal, cluster and vSphere agents, the keyed IAgent entry
 * forwards to a second registration of the concrete class as IAgentAPIInternal. That routes them
 * through the service the decorator targets, while desktop and Hyper-V agents are keyed straight
 * as IAgent.
 */
namespace TalviVel.UI.Shared.Business
{
    using System;
    using System.Collections.Generic;
    using Repositories;
    using Agents;
    using Autofac;
    using DataAccess;
    using Utility;
    using Utils;

    public class SharedBusinessRegistrationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            RegisterRepositories(builder);
            RegisterAgents(builder);
            RegisterUtilities(builder);

            base.Load(builder);
        }

        private static void RegisterRepositories(ContainerBuilder builder)
        {
            builder
                .RegisterType<DefaultRetentionRepository>()
                .As<IDefaultRetentionRepository>();
        }

        private static void RegisterAgents(ContainerBuilder builder)
        {
            builder.RegisterType<AgentFactory>().As<IAgentFactory>();
            builder.RegisterType<AgentUpgradeChecker>().As<IAgentUpgradeChecker>();

            builder.Register<Func<Type, IAgentAccess, SystemInfo, IAgent>>(ctx =>
            {
                // The ctx passed to the lambda is only valid during this registration's
                // resolution, so a lasting IComponentContext is resolved here and captured for
                // later factory calls.
                var context = ctx.Resolve<IComponentContext>();
                return (type, agentAccess, systemInfo) =>
                    context.ResolveKeyed<IAgent>(type,
                        new TypedParameter(typeof(IAgentAccess), agentAccess),
                        new TypedParameter(typeof(SystemInfo), systemInfo));
            });

            builder.RegisterType<DesktopAgent>().As<IDesktopAgent>();
            builder.RegisterType<VsphereAgent>().As<IVsphereAgent>();
            builder.RegisterType<ClusterAgent>().As<IClusterAgent>();
            builder.RegisterType<HyperVAgent>().As<IHyperVAgent>();
            builder.RegisterType<NormalAgent>().As<IAgent>();

            // The keys are interface types, so a caller passes typeof(IDesktopAgent) or
            // typeof(IHyperVAgent) to the factory delegate to get these agents.
            builder.RegisterType<DesktopAgent>().Keyed<IAgent>(typeof(IDesktopAgent));
            builder.RegisterType<HyperVAgent>().Keyed<IAgent>(typeof(IHyperVAgent));
            builder.RegisterType<NormalAgent>().Keyed<IAgentAPIInternal>(typeof(NormalAgent));
            // The key typeof(IAgent) resolves NormalAgent's IAgentAPIInternal registration, keyed
            // by the concrete type, instead of building NormalAgent directly.
            builder.Register<IAgentAPIInternal>(ResolveAgent<NormalAgent, IAgentAPIInternal>).Keyed<IAgent>(typeof(IAgent));

            builder.RegisterType<ClusterAgent>().Keyed<IAgentAPIInternal>(typeof(ClusterAgent));
            builder.Register<IAgentAPIInternal>(ResolveAgent<ClusterAgent, IAgentAPIInternal>).Keyed<IAgent>(typeof(IClusterAgent));

            builder.RegisterType<VsphereAgent>().Keyed<IAgentAPIInternal>(typeof(VsphereAgent));
            builder.Register<IAgentAPIInternal>(ResolveAgent<VsphereAgent, IAgentAPIInternal>).Keyed<IAgent>(typeof(IVsphereAgent));

            // Wraps IAgentAPIInternal resolutions, which the forwarding entries above use for the
            // normal, cluster and vSphere agents.
            builder
                .RegisterDecorator<Agents.Decorators.AgentUploadsMissingRetentions, IAgentAPIInternal>();
        }

        private static void RegisterUtilities(ContainerBuilder builder)
        {
            builder.RegisterType<ConfigurationManagerWrapper>().As<IConfigurationManagerWrapper>();
        }

        /// <summary>
        /// Forwards the caller's parameters, so the IAgentAccess and SystemInfo given to the
        /// factory delegate still reach the concrete agent's constructor.
        /// </summary>
        private static TInterface ResolveAgent<TAgent, TInterface>(
            IComponentContext componentContext,
            IEnumerable<Autofac.Core.Parameter> parameters)
            where TAgent : TInterface
            where TInterface : IAgent
        {
            return componentContext.ResolveKeyed<TInterface>(typeof(TAgent), parameters);
        }
    }
}
