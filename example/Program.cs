using System;
using System.Linq;
using System.Threading;
using Autofac;
using TalviVel.AgentService;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.Example
{
    /// <summary>
    /// Does the console host's part: builds the container with the business module, connects an
    /// agent (the in-memory stand-in agent, filled here with one vault, one UNC job and a safeset)
    /// and follows the restore path: the agent's jobs, a job's safesets, the catalog download and
    /// the catalog's root folders.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            string vaultId = Guid.NewGuid().ToString();
            var agentAccess = new InMemoryAgent();
            agentAccess.SetSystemInformation(new SystemInformation { systemName = "FILESERVER", osType = OperatingSystemType.Windows2008, osSuperType = OperatingSystemSuperType.Windows, agentType = AgentType.Server });
            agentAccess.SetFeatureOption("Compression", "None", "Normal", "Faster", "Smaller");
            agentAccess.AddVault(new VaultSettings { id = vaultId });
            agentAccess.SaveJob(new JobConfig
            {
                id = "job-1", name = "Shares", Type = JobTypeName.UNCJob, vaultId = vaultId,
                sources = new[] { new JobSource(DataSourceType.UNCDataSeource) { credentials = new[] { new JobCredential { username = "backup", password = "secret" } }, include = new[] { new JobSelection { startLocation = @"\\files\data" } } } }
            });
            agentAccess.AddSafeset(vaultId, "job-1", new SafesetInfo { id = 1, backupTime = DateTime.UtcNow }, null,
                new CatalogEntry { path = "data", name = "data", kind = CatalogEntryKind.Folder });

            var builder = new ContainerBuilder();
            builder.RegisterModule<SharedBusinessRegistrationModule>();
            using (IContainer container = builder.Build())
            {
                IAgent agent = container.Resolve<IAgentFactory>().Create(agentAccess);
                Console.WriteLine("Agent {0}: {1} vault(s)", agent.SystemInfo.SystemName, agent.LoadVaultCollection().Count);
                JobInfo jobInfo = agent.LoadJobInfoCollection().First();
                IJob job = agent.LoadJob(jobInfo);
                Safeset safeset = job.LoadSafesets().OrderByDescending(s => s.BackupTime).First();
                Console.WriteLine("Job {0}: newest safeset {1} of {2:u}", job.Name, safeset.Id, safeset.BackupTime);

                int processId = job.DownloadCatalogFromVault(new[] { safeset.Id }, null);
                while (job.LoadProcessProgress(processId).IsAlive)
                {
                    Thread.Sleep(100);
                }
                foreach (INode node in job.GetCatalogBrowseTree(safeset.Id).RootNodes)
                {
                    Console.WriteLine("  {0}", node.DisplayName);
                }
            }
        }
    }
}
