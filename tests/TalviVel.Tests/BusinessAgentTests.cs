/*
 * Tests the shared business layer against an in-memory agent. Each test seeds the fake with
 * feature options, vaults, jobs, logs, processes or browse objects, or makes a named agent
 * operation fail with a status code. It then builds an agent over the fake and checks the business
 * objects it returns and the reason each business exception carries. xUnit creates a new instance
 * of the class for every test, so each test starts with an empty fake. The helpers below build
 * agents with the system name agent1, defaulting to a Windows 2012 server.
 */
using System;
using System.Linq;
using System.Reflection;
using Autofac;
using TalviVel.AgentService;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Agents.Decorators;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Datasets;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Log;
using TalviVel.UI.Shared.Business.Processes;
using TalviVel.UI.Shared.Business.Vaults;
using Xunit;
using Errors = TalviVel.Shared.AgentStatusCodes.Errors;

namespace TalviVel.Tests
{
    public class BusinessAgentTests
    {
        /// <summary>
        /// Fixed vault id that later lookups rebuild as a Guid to find the same vault by reference.
        /// </summary>
        private const string VaultId = "5b1f6a52-0d4e-4c53-9a52-3a4f0e6f2b11";
        /// <summary>
        /// Shared by every agent a test builds, so an option or failure set after one agent exists
        /// is seen by agents built later. Several tests depend on this by changing the fake between
        /// two Agent() or Features() calls.
        /// </summary>
        private readonly InMemoryAgent access = new InMemoryAgent();

        /// <summary>
        /// Builds an agent of the requested interface kind through ModuleAgent.Create, passing
        /// system info directly. Platform-dependent feature rules can therefore be exercised by
        /// varying the OS super type, agent type and OS type.
        /// </summary>
        private IAgent Agent(Type kind, AgentType agentType = AgentType.Server,
            OperatingSystemSuperType superType = OperatingSystemSuperType.Windows, OperatingSystemType osType = OperatingSystemType.Windows2012)
        {
            return ModuleAgent.Create(kind, access, new SystemInfo("agent1", osType, superType, agentType, null));
        }

        private IAgent Agent() => Agent(typeof(IAgent));

        /// <summary>
        /// The parameter order differs from Agent's: super type comes first here so tests can pass
        /// it positionally, as RansomwareDetectionHasThreeSources does with Features(superType).
        /// </summary>
        private AgentFeatures Features(OperatingSystemSuperType superType = OperatingSystemSuperType.Windows,
            AgentType agentType = AgentType.Server, OperatingSystemType osType = OperatingSystemType.Windows2012)
            => Agent(typeof(IAgent), agentType, superType, osType).AgentFeatures;

        /// <summary>
        /// Seeds one vault with one computer c1 and one UNC job, then returns that vault as loaded
        /// back through a fresh agent, so callers work with the business object.
        /// </summary>
        private Vault AddVault()
        {
            access.AddVault(new VaultSettings { id = VaultId, retryPeriod = 600 });
            access.AddVaultComputer(VaultId, new VaultComputer { computerId = "c1", hostName = "host1" });
            // The UNC start location set here is what VaultComputersJobIsListedAndDownloaded reads
            // back from the downloaded job.
            access.AddVaultJob(VaultId, "c1", new JobConfig
            {
                name = "Files", id = "j1", Type = "UNC", vaultId = VaultId,
                sources = new[] { new JobSource(DataSourceType.UNCDataSeource) { include = new[] { new JobSelection { startLocation = @"\\srv\files" } } } },
            });
            return Agent().LoadVaultCollection()[0];
        }

        /// <summary>
        /// The rows expect the plain, cluster and vSphere kinds all to be built as
        /// AgentUploadsMissingRetentions, while the desktop and Hyper-V kinds get their own
        /// classes.
        /// </summary>
        [Theory]
        [InlineData(typeof(IAgent), typeof(AgentUploadsMissingRetentions))]
        [InlineData(typeof(IClusterAgent), typeof(AgentUploadsMissingRetentions))]
        [InlineData(typeof(IVsphereAgent), typeof(AgentUploadsMissingRetentions))]
        [InlineData(typeof(IDesktopAgent), typeof(DesktopAgent))]
        [InlineData(typeof(IHyperVAgent), typeof(HyperVAgent))]
        public void ModuleBuildsEachAgentKind(Type kind, Type expected)
        {
            IAgent agent = Agent(kind);
            Assert.IsType(expected, agent);
            // The system info handed to Create is expected to stay on the agent.
            Assert.Equal("agent1", agent.SystemInfo.SystemName);
        }

        [Fact]
        public void FactoryBuildsDecoratedVsphereAgentUsableAsVsphereAgent()
        {
            // The factory is expected to read the agent type and name from the fake's system
            // information. The vSphere type set here picks the agent kind, and the single-VM-mount
            // option checks that the decorated agent still answers vSphere-specific calls.
            access.SetSystemInformation(new SystemInformation { systemName = "vra", agentType = AgentType.VSphere, osSuperType = OperatingSystemSuperType.Linux });
            access.SetFeatureOption("SupportSingleVMMount", "true");
            var builder = new ContainerBuilder();
            builder.RegisterModule<SharedBusinessRegistrationModule>();
            IAgent agent = builder.Build().Resolve<IAgentFactory>().Create(access);

            var vsphere = Assert.IsAssignableFrom<IVsphereAgent>(agent);
            Assert.True(vsphere.SupportSingleVMMount());
            Assert.Equal("vra", agent.SystemInfo.SystemName);
        }

        [Fact]
        public void FeaturesReadTheAgentsOptions()
        {
            // Unknown is expected to be dropped from the encryption list, with the remaining
            // values kept in their reported order.
            access.SetFeatureOption("Encryption", "AES256", "Unknown", "Blowfish");
            access.SetFeatureOption("Compression", "Faster", "Normal");
            access.SetFeatureOption("RandomRestore", "True");
            // The text UTC+02:00 is expected to become a base offset of two hours.
            access.SetFeatureOption("TimeZone", "UTC+02:00");
            // Of the two triggers, only UserLogoff is expected to be kept.
            access.SetFeatureOption("WindowsEventTrigger", "UserLogoff", "PowerFailure");
            AgentFeatures features = Features();

            Assert.Equal(new[] { "AES256", "Blowfish" }, features.SupportedEncryptionMethods.Select(e => e.OriginalValue));
            Assert.Equal(new[] { "Faster", "Normal" }, features.SupportedCompressionLevels.Select(c => c.OriginalValue));
            Assert.True(features.SupportsRandomRestore);
            // Neither log filtering nor the agent assistant was advertised. Only the first is
            // false, because the assistant defaults to supported.
            Assert.False(features.SupportsLogFiltering);
            Assert.True(features.SupportsAgentAssistant);
            Assert.Equal(TimeSpan.FromHours(2), features.TimeZoneInfo.BaseUtcOffset);
            Assert.Equal("UserLogoff", features.SupportedWindowsEventBackupTriggers.Single().OriginalValue);
        }

        [Fact]
        public void CompressionLevelsFollowTheFasterSmallerFlagAndNeedTheOption()
        {
            // With this flag, the levels are Faster and Smaller even though no Compression option
            // is set. Clearing the flag with null leaves no source for the levels, which is
            // reported as CompressionLevelsNotLoaded.
            access.SetFeatureOption("SupportFasterSmallerCompressionLevelsJobOnly", "true");
            Assert.Equal(new[] { "Faster", "Smaller" }, Features().SupportedCompressionLevels.Select(c => c.OriginalValue));

            access.SetFeatureOption("SupportFasterSmallerCompressionLevelsJobOnly", null);
            var ex = Assert.Throws<AgentFeaturesBusinessException>(() => Features().SupportedCompressionLevels);
            Assert.Equal(AgentFeaturesBusinessException.ReasonType.CompressionLevelsNotLoaded, ex.Reason);
        }

        [Fact]
        public void AgentAssistantIsSupportedUnlessTheAgentSaysFalse()
        {
            access.SetFeatureOption("SupportOfAgentAssistant", "false");
            Assert.False(Features().SupportsAgentAssistant);
        }

        /// <summary>
        /// Going by the rows, a Windows 2012 server supports both features by default. On Windows
        /// 2008, system state follows the Windows2008SystemState option, while bare metal stays
        /// supported. Virtual servers and Linux support neither. A null option leaves the option
        /// unset.
        /// </summary>
        [Theory]
        [InlineData(OperatingSystemSuperType.Windows, AgentType.Server, OperatingSystemType.Windows2012, null, true, true)]
        [InlineData(OperatingSystemSuperType.Windows, AgentType.Server, OperatingSystemType.Windows2008, "false", false, true)]
        [InlineData(OperatingSystemSuperType.Windows, AgentType.Server, OperatingSystemType.Windows2008, "true", true, true)]
        [InlineData(OperatingSystemSuperType.Windows, AgentType.VirtualServer, OperatingSystemType.Windows2012, null, false, false)]
        [InlineData(OperatingSystemSuperType.Linux, AgentType.Server, OperatingSystemType.LINUX, null, false, false)]
        public void SystemStateAndBareMetalRules(OperatingSystemSuperType superType, AgentType agentType, OperatingSystemType osType,
            string win2008Option, bool systemState, bool bareMetal)
        {
            access.SetFeatureOption("Windows2008SystemState", win2008Option);
            AgentFeatures features = Features(superType, agentType, osType);
            Assert.Equal(systemState, features.SupportsSystemState);
            Assert.Equal(bareMetal, features.SupportsBareMetalRestore);
        }

        /// <summary>
        /// Of these two rows, only Windows 2003 supports system state as system files.
        /// </summary>
        [Theory]
        [InlineData(OperatingSystemType.Windows2003, true)]
        [InlineData(OperatingSystemType.Windows2008, false)]
        public void SystemStateSystemFilesOnlyBeforeVista(OperatingSystemType osType, bool expected)
        {
            Assert.Equal(expected, Features(osType: osType).SupportsSystemStateSystemFiles);
        }

        /// <summary>
        /// Three options count toward ransomware detection. RansomwareDetection works only on
        /// Windows with a LocalFile job type, LinuxRansomwareDetection works on Linux with no job
        /// type, and WindowsRansomwareDetection works on Windows with VolumeImage.
        /// </summary>
        [Theory]
        [InlineData(OperatingSystemSuperType.Windows, "RansomwareDetection", "LocalFile", true)]
        [InlineData(OperatingSystemSuperType.Windows, "RansomwareDetection", "VolumeImage", false)]
        [InlineData(OperatingSystemSuperType.Linux, "RansomwareDetection", "LocalFile", false)]
        [InlineData(OperatingSystemSuperType.Linux, "LinuxRansomwareDetection", "", true)]
        [InlineData(OperatingSystemSuperType.Windows, "WindowsRansomwareDetection", "VolumeImage", true)]
        [InlineData(OperatingSystemSuperType.Windows, "WindowsRansomwareDetection", "LocalFile", false)]
        public void RansomwareDetectionHasThreeSources(OperatingSystemSuperType superType, string option, string jobType, bool expected)
        {
            access.SetFeatureOption(option, "true");
            access.SetJobTypes(jobType);
            Assert.Equal(expected, Features(superType).SupportsRansomwareDetection);
        }

        [Fact]
        public void BadOptionValueAndAgentFailureHaveTheirReasons()
        {
            // A value that is not a boolean gives CannotLoadTheFeature. A failing
            // GetFeatureOptions call gives CannotLoadTheFeatureFromAgent, and the second agent
            // sees that failure because the fake is shared.
            access.SetFeatureOption("RandomRestore", "yes");
            Assert.Equal(AgentFeaturesBusinessException.ReasonType.CannotLoadTheFeature,
                Assert.Throws<AgentFeaturesBusinessException>(() => Features().SupportsRandomRestore).Reason);

            access.FailOperation("GetFeatureOptions", Errors.internalError);
            Assert.Equal(AgentFeaturesBusinessException.ReasonType.CannotLoadTheFeatureFromAgent,
                Assert.Throws<AgentFeaturesBusinessException>(() => Features().SupportsRandomRestore).Reason);
        }

        [Fact]
        public void VaultListLoadsAndIsLookedUpAndEdited()
        {
            access.AddVault(new VaultSettings { id = VaultId });
            access.AddVault(new VaultSettings { id = Guid.NewGuid().ToString() });
            // Two vaults are added so that removing the second can be checked without disturbing
            // the lookup of the first.
            VaultCollection vaults = Agent().LoadVaultCollection();

            Assert.Equal(2, vaults.Count);
            Vault second = vaults[1];
            // A reference rebuilt from the same Guid finds the same instance, and an unknown
            // reference yields null rather than throwing.
            Assert.Same(vaults[0], vaults[new VaultReference(new Guid(VaultId))]);
            Assert.Null(vaults[new VaultReference(Guid.NewGuid())]);
            Assert.True(vaults.Remove(second));
            Assert.Null(vaults[second.VaultReference]);
            vaults.Add(second);
            Assert.Same(second, vaults[second.VaultReference]);

            // The failure is set after the first load, so only the second LoadVaultCollection call
            // surfaces LoadVaultListFailed.
            access.FailOperation("LoadVaultList", Errors.internalError);
            Assert.Equal(VaultCollectionBusinessException.ReasonType.LoadVaultListFailed,
                Assert.Throws<VaultCollectionBusinessException>(() => Agent().LoadVaultCollection()).Reason);
        }

        [Fact]
        public void VaultComputersJobIsListedAndDownloaded()
        {
            Computer computer = AddVault().LoadComputers().Single();
            Assert.Equal("host1", computer.HostName);

            JobInfo job = computer.LoadJobInfoListFromVault().Single();
            Assert.Equal(JobType.Unc, job.JobType);
            // Downloading the job puts it on the agent, which is why a fresh agent below lists it
            // and loads it as a UNCJob with the vault's id and source.
            computer.DownloadJobFromVault(job);

            access.SetFeatureOption("Compression", "Faster");
            IAgent agent = Agent();
            var unc = Assert.IsType<UNCJob>(agent.LoadJob(agent.LoadJobInfoCollection().Single()));
            Assert.Equal("j1", unc.JobReference.JobId);
            Assert.Equal(@"\\srv\files", unc.IncludeItems.Single().StartLocation);
        }

        /// <summary>
        /// Each error code from DownloadVaultJob maps to its own reason. configInternal, with a
        /// null expectation, is expected to raise no exception at all.
        /// </summary>
        [Theory]
        [InlineData(Errors.configFileExists, VaultBusinessException.ReasonType.DownloadJobIsIncompatible)]
        [InlineData(Errors.badData, VaultBusinessException.ReasonType.VaultJobInvalid)]
        [InlineData(Errors.configLoadSaveFailed, VaultBusinessException.ReasonType.CannotSaveJobConfig)]
        [InlineData(Errors.objectNotFound, VaultBusinessException.ReasonType.DownloadJobForComputerFailed)]
        [InlineData(Errors.configInternal, null)]
        public void DownloadErrorCodesMapToReasons(Errors code, VaultBusinessException.ReasonType? expected)
        {
            Computer computer = AddVault().LoadComputers().Single();
            JobInfo job = computer.LoadJobInfoListFromVault().Single();
            access.FailOperation("DownloadVaultJob", code);

            var ex = Record.Exception(() => computer.DownloadJobFromVault(job));
            // Without this check, an exception other than VaultBusinessException would give a null
            // reason and wrongly pass the configInternal row.
            Assert.Equal(expected == null, ex == null);
            Assert.Equal(expected, (ex as VaultBusinessException)?.Reason);
        }

        [Fact]
        public void FailingComputerLoadsHaveTheirReasons()
        {
            Vault vault = AddVault();
            // The computer is loaded before the failures are set, so only its job-list call hits
            // LoadVaultComputerJobs. The exception message is expected to include the
            // objectNotFound text.
            Computer computer = vault.LoadComputers().Single();
            access.FailOperation("LoadVaultComputers", Errors.internalError);
            access.FailOperation("LoadVaultComputerJobs", Errors.objectNotFound);

            Assert.Equal(VaultBusinessException.ReasonType.LoadComputersFailed, Assert.Throws<VaultBusinessException>(() => vault.LoadComputers()).Reason);
            var ex = Assert.Throws<VaultBusinessException>(() => computer.LoadJobInfoListFromVault());
            Assert.Equal(VaultBusinessException.ReasonType.LoadJobInfoListForComputerFailed, ex.Reason);
            Assert.Contains("The object was not found.", ex.Message);
        }

        [Fact]
        public void VaultMessagesAndDistributedVaultDefault()
        {
            // For InvalidRetryPeriod, the reason's message replaces the given detail, while for
            // DownloadJobForComputerFailed the detail is appended after a space.
            Assert.Equal("The retry period must be between 1 and 1440 minutes.", new VaultBusinessException(VaultBusinessException.ReasonType.InvalidRetryPeriod, "x").Message);
            Assert.Equal("The job could not be downloaded from the vault. why", new VaultBusinessException(VaultBusinessException.ReasonType.DownloadJobForComputerFailed, "why").Message);

            var agent = (IAgentInternal)Agent(typeof(IDesktopAgent));
            foreach (bool isNew in new[] { true, false })
            {
                // Built through its non-public constructor with the agent and the isNew flag. Both
                // new and existing distributed vaults are expected to default to a 90-minute retry
                // period.
                var vault = (Vault)Activator.CreateInstance(typeof(DistributedAgentVault), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { agent, isNew }, null);
                Assert.Equal(90, vault.RetryPeriodInMinutes);
            }
            // Zero lies below the 1 to 1440 minute range in the message above, so the setter
            // rejects it.
            Assert.Equal(VaultBusinessException.ReasonType.InvalidRetryPeriod,
                Assert.Throws<VaultBusinessException>(() => AddVault().RetryPeriodInMinutes = 0).Reason);
        }

        [Fact]
        public void LogPagesPlainAndFiltered()
        {
            // There are five lines. With a page size of 2, zero-based page 1 holds the third and
            // fourth lines, and there are three pages (2+2+1). The filter matches
            // case-insensitively, so both error lines are kept.
            access.AddLog("agent.log", "start", "Error: disk", "copy", "error: net", "end");
            var reader = Agent().GetLogFilePageReader("agent.log");

            LogPage page = reader.ReadPage(new LogBrowseInfo { pageIndex = 1, pageSize = 2 });
            Assert.Equal(new[] { "copy", "error: net" }, page.lines);
            Assert.Equal(3, page.pageCount);
            Assert.Equal(new[] { "Error: disk", "error: net" }, reader.ReadFilteredPage(new FilteredLogBrowseInfo { pageSize = 10, filter = "error" }).lines);

            // The reader was created before the failure, so this shows that every page read goes
            // back to the agent.
            access.FailOperation("GetLogPage", Errors.internalError);
            Assert.Equal(LogBusinessException.ReasonType.FailedToLoadLog,
                Assert.Throws<LogBusinessException>(() => reader.ReadPage(new LogBrowseInfo { pageSize = 2 })).Reason);
        }

        [Fact]
        public void ProcessesAreFollowedStoppedTerminatedAndCleared()
        {
            // The two progress snapshots are returned in turn. The collection load sees the first
            // and LoadProgress the second, which is how StatusMessage becomes Shared.
            access.AddProcess(new ProcessInfo { processId = 7, jobName = "Nightly", command = "Share" },
                new ProcessProgress { isAlive = true, sharePathList = new[] { @"\\agent1\share" } },
                new ProcessProgress { isAlive = true, sharePathList = new[] { @"\\agent1\share" }, statusMessage = "Shared" });
            IAgent agent = Agent();
            Process process = agent.LoadProcessCollection().Single();

            Assert.Equal(ProcessCommandType.Share, process.Command);
            Assert.Equal("Nightly", JobInfoDisplayHelper.ExtractJobName(process.JobName));
            Assert.True(process.Progress.IsAlive);
            process.LoadProgress();
            Assert.Equal("Shared", process.Progress.StatusMessage);

            // Clearing a live process fails with OperationFailed. Stop only marks it stop-pending,
            // and Terminate ends it. Clear then removes it, after which LoadProgress reports
            // NotFound.
            Assert.Equal(ProcessBusinessException.ReasonType.OperationFailed, Assert.Throws<ProcessBusinessException>(() => process.Clear()).Reason);
            process.Stop();
            Assert.True(agent.LoadProcessCollection().Single().StopPending);
            process.Terminate();
            Assert.False(process.Progress.IsAlive);
            process.Clear();
            Assert.Empty(agent.LoadProcessCollection());
            Assert.Equal(ProcessBusinessException.ReasonType.NotFound, Assert.Throws<ProcessBusinessException>(() => process.LoadProgress()).Reason);
        }

        [Fact]
        public void JobListSqlInstancesAndDatastoresAsTheAgentReports()
        {
            access.AddJob(new JobSummary { name = "Db", id = "j9", type = "SQLServer2012" });
            // Browse objects are keyed by job type and parent id. The null parent makes SQL1 a
            // root container whose single child is master.
            access.AddBrowseObject("SQLServer2012", null, new BrowseObject { id = "i1", name = "SQL1", isContainer = true });
            access.AddBrowseObject("SQLServer2012", "i1", new BrowseObject { id = "d1", name = "master", path = "SQL1/master" });

            JobInfo job = Agent().LoadJobInfoCollection().Single();
            Assert.Equal("Db", job.Name);
            Assert.True(job.JobType == JobType.SqlServer2012);

            var instance = Assert.IsAssignableFrom<IContainerNode>(Agent().GetObjectBrowseTree(JobType.SqlServer2012).RootNodes.Single());
            Assert.Equal("SQL1", instance.DisplayName);
            Assert.Equal("SQL1/master", instance.ChildNodes.Single().DisplayPath);

            // A plain server agent does not implement IVsphereAgent, so the cast throws before the
            // call is made, whatever its argument.
            Assert.Throws<InvalidCastException>(() => ((IVsphereAgent)Agent()).LoadVsphereDatastoreCollection(null));
        }

        /// <summary>
        /// The rows show that both bounds are included and that a one-value range is valid. A range
        /// with min above max is invalid and contains nothing, not even a value between its bounds.
        /// </summary>
        [Theory]
        [InlineData(1, 5, 1, true, true)]
        [InlineData(1, 5, 6, true, false)]
        [InlineData(3, 3, 3, true, true)]
        [InlineData(5, 1, 3, false, false)]
        public void RangeIsInclusive(int min, int max, int value, bool valid, bool contains)
        {
            var range = new Range<int>(min, max);
            Assert.Equal(valid, range.IsValid());
            Assert.Equal(contains, range.ContainsValue(value));
        }

        [Fact]
        public void DatasetReferencesEqualByIdAndNullSafe()
        {
            // The id constructor is non-public, so references are built by reflection.
            Func<string, DatasetReference> create = id => (DatasetReference)Activator.CreateInstance(typeof(DatasetReference),
                BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { id }, null);
            // Equality goes by id and is case-sensitive, so ds and DS differ. Comparing with null
            // on either side works without throwing.
            DatasetReference a = create("ds"), b = create("ds"), c = create("DS");

            Assert.True(a == b && a.Equals(b) && a.GetHashCode() == b.GetHashCode());
            Assert.True(a != c);
            Assert.False(a == null);
            Assert.True((DatasetReference)null == null);
            Assert.Equal("ds", a.ToString());
        }

        [Fact]
        public void EnumeratedTypesCompareMemberAndTextAndLocalize()
        {
            // Text comparison is case-sensitive: UNC equals the built-in member and unc does not,
            // yet unc is still not reported as unknown.
            Assert.True(new JobType("UNC") == JobType.Unc);
            Assert.True(new JobType("unc") != JobType.Unc);
            Assert.False(new JobType("unc").IsUnknown);
            Assert.False(JobType.Unc == null);
            Assert.Equal("SQL Server 2012", JobType.SqlServer2012.LocalizedText);

            // Text that matches no known member is unknown, and its localized text falls back to
            // the raw text.
            var unknown = new JobType("Lotus");
            Assert.True(unknown.IsUnknown);
            Assert.Equal("Lotus", unknown.LocalizedText);
            Assert.Equal("AES256", new TalviVel.UI.Shared.Business.Jobs.Encryption.EncryptionType("AES256").LocalizedText);
        }
    }
}
