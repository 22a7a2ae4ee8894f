/*
 * Builds an Autofac container, creates two agents through the resolved IAgentFactory, and prints
 * the appliance's features and vaults. It then walks one vSphere restore through its pages in
 * wizard order: mode, safeset with catalog download, datastore and summary. Each step writes a row
 * into the shared WinCCWizardModel's SummaryList under a new key, so the rows keep the order Mode,
 * Safeset, Datastore. Pages that load on a worker thread are waited on with a
 * ManualResetEventSlim, and a failure they report is rethrown on the main thread.
 */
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
using TalviVel.UI.Shared.Business.Vaults;
using TalviVel.Utility;
using TalviVel.WinCC.Workflows.Code;

namespace TalviVel.Example
{
    /// <summary>
    /// Does the console host's part: builds the container with the business module, connects two
    /// agents (in-memory stand-in agents, filled here with a vSphere appliance and a Windows SQL
    /// server), and drives the restore wizard's pages as the console's windows would.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The agent's FindVault parses vault ids as a Guid, so this must stay a valid Guid or
        /// every vault call gives objectNotFound.
        /// </summary>
        private const string VaultId = "5d0c1c7e-2b9f-4d7a-9a51-3c8e0f6b2a10";
        /// <summary>
        /// The same value encrypts safeset 12 in VsphereAppliance and is given to the safeset page;
        /// the agent's catalog download gives badData when an encrypted safeset's password differs.
        /// </summary>
        private const string Password = "blue-heron";

        public static void Main()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule<SharedBusinessRegistrationModule>();
            using (IContainer container = builder.Build())
            {
                var agentFactory = container.Resolve<IAgentFactory>();
                IAgent appliance = agentFactory.Create(VsphereAppliance());
                // mountProcessId comes back from the server's AddProcess; on a fresh agent with no
                // processes it is 0 + 1 = 1.
                IAgent server = agentFactory.Create(SqlServer(out int mountProcessId));

                Console.WriteLine("== Agent {0} ({1})", appliance.SystemInfo.SystemName, appliance.SystemInfo.AgentType);
                AgentFeatures features = appliance.AgentFeatures;
                Console.WriteLine("Compression levels: {0}", string.Join(", ", features.SupportedCompressionLevels.Select(l => l.LocalizedText)));
                Console.WriteLine("Encryption methods: {0}", string.Join(", ", features.SupportedEncryptionMethods.Select(m => m.LocalizedText)));
                Console.WriteLine("Random restore: {0}, VM granular restore: {1}", features.SupportsRandomRestore, features.SupportsVMGranularRestore);
                var vaults = appliance.LoadVaultCollection();
                foreach (Vault vault in vaults)
                {
                    Console.WriteLine("Vault {0}: retry for {1} min, every {2} s", vault.VaultReference, vault.RetryPeriodInMinutes, vault.RetryDelayInSeconds);
                }

                var wizard = new WinCCWizardModel { Agent = appliance, Plugin = Constants.Plugins.VSPHERE };
                // First throws on an empty list; the appliance holds exactly one job, saved
                // through SaveJob.
                wizard.Job = appliance.LoadJob(appliance.LoadJobInfoCollection().First());
                var modePage = new RestoreModeViewModel(wizard);
                Console.WriteLine("== Restore modes for job {0}", wizard.Job.Name);
                foreach (RestoreModeItem mode in modePage.RestoreModes)
                {
                    Console.WriteLine("[{0}] {1}{2}", mode.IsChecked ? "x" : " ", mode.Name, mode.IsEnabled ? string.Empty : " (unavailable)");
                }
                if (modePage.HasVaultWarning)
                {
                    Console.WriteLine("Warning: {0}", modePage.VaultWarning);
                }
                // Single throws unless exactly one mode item matches SelectedRestoreMode. A new
                // key is appended to SummaryList, while writing an existing key again keeps its
                // place.
                wizard.SummaryList["Mode"] = new SummaryItem("Restore mode", modePage.RestoreModes.Single(m => m.Mode == modePage.SelectedRestoreMode).Name);

                var options = wizard.Job.GetDefaultRestoreOptions();
                var safesetPage = new VRASelectSafesetViewModel(appliance, vaults.Single(), wizard.Job, wizard.Job.LoadSafesets(), options);
                safesetPage.Password = Password;
                options.Password = safesetPage.Password;
                Exception failure = null;
                using (var downloaded = new ManualResetEventSlim())
                {
                    // Both handlers are attached before DownloadCatalogsAsync starts, so an early
                    // completion is not lost; the event stays set, so Wait returns even if Set ran
                    // first.
                    safesetPage.DownloadCatalogsFromVaultCompleted += downloaded.Set;
                    // The handler only records the error and releases the wait; the error is
                    // thrown on the main thread after the using block.
                    safesetPage.DownloadCatalogsFromVaultFailed += error => { failure = error; downloaded.Set(); };
                    safesetPage.DownloadCatalogsAsync();
                    downloaded.Wait();
                }
                if (failure != null) throw failure;
                Safeset safeset = safesetPage.SelectedSafeset;
                Console.WriteLine("== Safeset {0} of {1:u} from {2}", safesetPage.SelectedSafesetId, safeset.BackupTime, safesetPage.SelectedSafesetLocation);
                Console.WriteLine("{0} (hint offered: {1})", safesetPage.EncryptionInfoText, safesetPage.IsPasswordHintButtonVisible);
                Console.WriteLine("Appliance console: {0}", safesetPage.ApplianceManagementConsoleURL);
                // The agent gives objectNotFound for browsing a catalog that no download has run
                // to its end, so this browse must come after the wait.
                foreach (INode node in wizard.Job.GetCatalogBrowseTree(safeset.Id).RootNodes)
                {
                    Console.WriteLine("  {0}", node.DisplayName);
                }
                wizard.SummaryList["Safeset"] = new SummaryItem("Safeset", safesetPage.SelectedSafesetId);

                var datastorePage = new DestinationDatastoreViewModel(appliance);
                using (var loaded = new ManualResetEventSlim())
                {
                    // The wait ends on the change notice for VsphereDatastores or on
                    // ExceptionCaught, which the page raises on its worker thread.
                    datastorePage.PropertyChanged += (sender, e) => { if (e.PropertyName == "VsphereDatastores") loaded.Set(); };
                    datastorePage.ExceptionCaught += (sender, e) => { failure = e.Exception; loaded.Set(); };
                    // The value read here is discarded; the list is read again after the wait.
                    _ = datastorePage.VsphereDatastores;
                    loaded.Wait();
                }
                if (failure != null) throw failure;
                var datastores = datastorePage.VsphereDatastores;
                Console.WriteLine("== Datastores: {0}", string.Join(", ", datastores.Select(d => d.Name)));
                // First throws on an empty list. The appliance has two datastores, and with an
                // empty filter the agent returns them in the order added.
                datastorePage.SelectedVsphereDatastore = datastores.First();
                wizard.SummaryList["Datastore"] = new SummaryItem("Datastore", datastorePage.SelectedVsphereDatastore.Name);

                var summaryPage = new RestoreSummaryViewModel(wizard);
                Console.WriteLine("== {0}", summaryPage.SummaryTitle);
                foreach (SummaryItem item in summaryPage.Summary)
                {
                    Console.WriteLine("{0}: {1}", item.Label, item.Value);
                }

                // The server is of agent type Server, and its process reports running on every
                // poll, since a process stays on its last progress step.
                var mountPage = new ProcessInformationViewModel(server, mountProcessId);
                Console.WriteLine("== Agent {0}, process {1} of job {2}", mountPage.AgentName, mountPage.ProcessId, mountPage.JobName);
                Console.WriteLine(mountPage.ShareHeader);
                Console.WriteLine("{0} {1}", mountPage.PathLabel, string.Join(", ", mountPage.PathList));
                Console.WriteLine("[{0}]", mountPage.ButtonName);
                Console.WriteLine(mountPage.ToolMessage);
                foreach (string step in mountPage.GRRestoreNextSteps)
                {
                    Console.WriteLine(step);
                }
            }
        }

        /// <summary>
        /// A vSphere appliance with one job backed up twice (the newer safeset encrypted) to a vault
        /// without random restore, and two datastores.
        /// </summary>
        private static InMemoryAgent VsphereAppliance()
        {
            var agent = new InMemoryAgent();
            agent.SetSystemInformation(new SystemInformation
            {
                systemName = "vra-01", osType = OperatingSystemType.LINUX, osSuperType = OperatingSystemSuperType.Linux,
                agentType = AgentType.VSphere, applianceManagementConsoleUrl = "https://vra-01.example.test:8443/"
            });
            agent.SetFeatureOption("Compression", "None", "Faster", "Smaller");
            agent.SetFeatureOption("Encryption", "AES256", "Unknown");
            agent.SetFeatureOption("RandomRestore", "true");
            agent.SetFeatureOption("GranularRestoreForVM", "true");
            // The vault must be added before AddSafeset, which looks it up and gives
            // objectNotFound for an unknown vault.
            agent.AddVault(new VaultSettings { id = VaultId, retryPeriod = 3600, retryDelay = 90 });
            // SaveJob needs both an id and a name (else badData) and also puts the job in the
            // agent's job list.
            agent.SaveJob(new JobConfig
            {
                id = "job-vm", name = "Web farm", Type = JobTypeName.VMwareESXJob, vaultId = VaultId,
                parameters = new[] { new JobParameter { name = Constants.Parameters.ENCRYPTIONPASSWORDHINT, value = "a bird" } }
            });
            // Each path equals its name, the agent's rule for a root item, so both machines sit at
            // the top of the browse.
            CatalogEntry[] catalog =
            {
                new CatalogEntry { path = "web-01", name = "web-01", kind = CatalogEntryKind.VirtualMachine },
                new CatalogEntry { path = "web-02", name = "web-02", kind = CatalogEntryKind.VirtualMachine }
            };
            // Both safesets get the same array; AddSafeset copies each entry, so they share no
            // objects. Safeset 11 is not encrypted and takes no password.
            agent.AddSafeset(VaultId, "job-vm", new SafesetInfo { id = 11, backupTime = new DateTime(2026, 12, 6, 22, 0, 0, DateTimeKind.Utc) }, null, catalog);
            agent.AddSafeset(VaultId, "job-vm", new SafesetInfo { id = 12, backupTime = new DateTime(2026, 12, 12, 22, 0, 0, DateTimeKind.Utc), encrypted = true }, Password, catalog);
            // LoadVsphereDatastores answers only on an agent whose type is VSphere, set above; any
            // other agent gives operationNotSupported.
            agent.AddDatastore(new Datastore { id = "ds-1", name = "datastore-ssd" });
            agent.AddDatastore(new Datastore { id = "ds-2", name = "datastore-archive" });
            return agent;
        }

        /// <summary>
        /// A Windows server with a SQL Server job whose safeset is mounted and shared.
        /// </summary>
        private static InMemoryAgent SqlServer(out int mountProcessId)
        {
            var agent = new InMemoryAgent();
            agent.SetSystemInformation(new SystemInformation
            {
                systemName = "sql-01", osType = OperatingSystemType.Windows2016, osSuperType = OperatingSystemSuperType.Windows, agentType = AgentType.Server
            });
            agent.AddJob(new JobSummary { id = "job-sql", name = "Payroll", type = "SQLServer2012" });
            // processId is left 0, so AddProcess assigns one more than the highest id, here 1. The
            // single step with isAlive true is repeated on every poll until the process is
            // terminated.
            mountProcessId = agent.AddProcess(new ProcessInfo { jobId = "job-sql", jobName = "Payroll", command = "Mount" },
                new ProcessProgress { isAlive = true, sharePathList = new[] { @"\\sql-01\Payroll_Mount$" } });
            return agent;
        }
    }
}
