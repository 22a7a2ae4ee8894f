/*
 * Tests that store job configurations in an in-memory agent, load them back as business job
 * objects through a module agent, and check how those objects read, validate and write the stored
 * configuration. Each test runs on a new class instance, so the vault and compression option
 * registered in the constructor apply to every test without state carrying over. Load saves a
 * config and then finds it again through the agent's job list, which mirrors how real jobs are
 * opened. Agent features and vault features are set on access before Load in the tests whose
 * expected results depend on them.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using TalviVel.AgentService;
using TalviVel.Shared;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.AppAware;
using TalviVel.UI.Shared.Business.Jobs.Include;
using TalviVel.UI.Shared.Business.Jobs.Log;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.UI.Shared.Business.Vaults;
using Xunit;
using Errors = TalviVel.Shared.AgentStatusCodes.Errors;

namespace TalviVel.Tests
{
    public class BusinessJobTests
    {
        /// <summary>
        /// The constructor registers this id as a vault and Load writes it into every config, so
        /// all jobs resolve to the same vault.
        /// </summary>
        private const string VaultId = "7d0c2f55-3b8e-4f7a-a1c4-5e2b9d6f3a21";
        /// <summary>
        /// Both paths share one server and share, so together they pass the single-server rule that
        /// UNC jobs enforce on save.
        /// </summary>
        private const string A = @"\\srv\share\a", B = @"\\srv\share\b";
        /// <summary>
        /// Backing store behind every agent a test creates; a job saved through any agent can be
        /// read back raw with access.LoadJob.
        /// </summary>
        private readonly InMemoryAgent access = new InMemoryAgent();
        /// <summary>
        /// Built from the same id as VaultId, and used where CreateJob needs a vault reference
        /// rather than the string id.
        /// </summary>
        private readonly VaultReference vault = new VaultReference(new Guid(VaultId));

        /// <summary>
        /// The compression option lists two values; the round-trip test expects a new job to store
        /// "Faster", and the UNC test keeps a stored "Smaller".
        /// </summary>
        public BusinessJobTests()
        {
            access.AddVault(new VaultSettings { id = VaultId });
            access.SetFeatureOption("Compression", "Faster", "Smaller");
        }

        /// <summary>
        /// Each call builds a new agent over the shared access, typed as IAgent unless a kind is
        /// given, and reporting a Windows 2012 server.
        /// </summary>
        private IAgent Agent(Type kind = null)
        {
            return ModuleAgent.Create(kind ?? typeof(IAgent), access, new SystemInfo("agent1", OperatingSystemType.Windows2012, OperatingSystemSuperType.Windows, AgentType.Server, null));
        }

        /// <summary>
        /// Fills id and name only when they are null, so a config from CreateJob keeps its own id,
        /// but always overwrites vaultId. Single throws unless exactly one listed job has the id,
        /// and IsAssignableFrom fails the test unless the loaded business class matches T.
        /// </summary>
        private T Load<T>(JobConfig config, IAgent agent = null) where T : IJob
        {
            config.id = config.id ?? "j1";
            config.name = config.name ?? "Job1";
            config.vaultId = VaultId;
            access.SaveJob(config);
            agent = agent ?? Agent();
            return Assert.IsAssignableFrom<T>(agent.LoadJob(agent.LoadJobInfoCollection().Single(j => j.JobReference.JobId == config.id)));
        }

        /// <summary>
        /// Each path becomes a selection with only its start location set.
        /// </summary>
        private static JobSelection[] Sel(params string[] paths) => paths.Select(p => new JobSelection { startLocation = p }).ToArray();

        /// <summary>
        /// The name is the last '/' segment, so "vm1/disk1/dir" gives "dir" and A + "/notes.txt"
        /// gives "notes.txt"; a backslash path such as A has no '/' and keeps the whole path as its
        /// name.
        /// </summary>
        private static CatalogEntry Entry(string path, CatalogEntryKind kind) => new CatalogEntry { path = path, name = path.Split('/').Last(), kind = kind };

        /// <summary>
        /// Serializes with XmlSerializer so two stored configs can be compared as text.
        /// </summary>
        private static string Xml(JobConfig config)
        {
            var writer = new StringWriter();
            new XmlSerializer(typeof(JobConfig)).Serialize(writer, config);
            return writer.ToString();
        }

        // A UNC job keeps the first source's credentials and flag, all sources' items, and saves one source.
        [Fact]
        public void UncJobLoadsAllSourcesAndSavesOneWithCredentials()
        {
            // The first source carries the credentials and the suppress-archive parameter; the
            // second carries only its selections.
            var job = Load<UNCJob>(new JobConfig
            {
                Type = "UNC",
                processing = new JobProcessing { compression = "Smaller", retention = "Daily" },
                sources = new[]
                {
                    new JobSource(DataSourceType.UNCDataSeource)
                    {
                        credentials = new[] { new JobCredential { username = "bob", password = "pw" } },
                        parameters = new[] { new JobParameter { name = FieldNames.SuppressArchiveBitProcessing, value = "True" } },
                        include = Sel(A), exclude = Sel(A + @"\tmp"),
                    },
                    new JobSource(DataSourceType.UNCDataSeource) { include = Sel(B), exclude = Sel(B + @"\tmp") },
                },
            });
            // Credentials and the flag come from the first source, since the second has neither.
            Assert.Equal("bob", job.Credentials.Username);
            Assert.True(job.SuppressArchiveBitProcessing);

            job.Save();
            // Saving merges both sources into one, concatenating includes and excludes in source
            // order.
            var source = Assert.Single(access.LoadJob("j1").sources);
            Assert.Equal(new[] { A, B }, source.include.Select(s => s.startLocation));
            Assert.Equal(new[] { A + @"\tmp", B + @"\tmp" }, source.exclude.Select(s => s.startLocation));
            Assert.Equal("pw", source.credentials.Single().password);
            Assert.Equal("True", source.parameters.Single().value);
            Assert.Equal("Smaller", access.LoadJob("j1").processing.compression);

            // A credential with an empty username is rejected as CredentialsMissing.
            job.Credentials = new NetworkShareCredentials(new JobCredential { username = "" });
            Assert.Equal(JobBusinessException.ReasonType.CredentialsMissing, Assert.Throws<JobBusinessException>(() => job.Save()).Reason);
            // With no credentials at all, saving also fails, though the reason is not checked
            // here.
            job.Credentials = null;
            Assert.Throws<JobBusinessException>(() => job.Save());
        }

        /// <summary>
        /// Hosts compare without regard to case, so srv and SRV pass even with different shares; a
        /// second server is a business error, while a local drive path or a blank string is an
        /// argument error.
        /// </summary>
        [Theory]
        [InlineData(null, @"\\srv\share\a", @"\\SRV\other")]
        [InlineData(typeof(JobBusinessException), @"\\srv\share\a", @"\\srv2\share")]
        [InlineData(typeof(ArgumentException), @"\\srv\share\a", @"C:\data")]
        [InlineData(typeof(ArgumentException), @"\\srv\share\a", " ")]
        public void UncJobValidatesHosts(Type expected, string first, string second)
        {
            var paths = new[] { first, second };
            // Record.Exception returns null when nothing is thrown, so a null expected type means
            // the paths are valid.
            var error = Record.Exception(() => UNCJob.ValidateHosts(paths));
            Assert.Equal(expected, error?.GetType());
            if (error is JobBusinessException jobError)
            {
                Assert.Equal(JobBusinessException.ReasonType.UncJobCannotSpanMultipleServers, jobError.Reason);
            }
        }

        [Fact]
        public void UncJobOnTwoServersIsNotSaved()
        {
            // One source whose include list spans the servers srv and srv2.
            var job = Load<UNCJob>(new JobConfig
            {
                Type = "UNC",
                sources = new[] { new JobSource(DataSourceType.UNCDataSeource) { credentials = new[] { new JobCredential { username = "bob" } }, include = Sel(A, @"\\srv2\x") } },
            });
            Assert.Equal(JobBusinessException.ReasonType.UncJobCannotSpanMultipleServers, Assert.Throws<JobBusinessException>(() => job.Save()).Reason);
            // The stored credential still has no password after the failed save.
            Assert.Null(access.LoadJob("j1").sources[0].credentials[0].password);
        }

        // A vSphere job's verification flag and app-aware settings.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void VsphereJobLoadsAndSavesVerificationAndAppAwareSettings(bool verificationSupported)
        {
            // The agent feature is given as "True" or "False" from the bool.
            access.SetFeatureOption("RansomwarePostBackupVerification", verificationSupported.ToString());
            var job = Load<VSphereJob>(new JobConfig
            {
                Type = "vSphere",
                verifyBackupEnabled = true,
                verifyBackupEnabledSpecified = true,
                processing = new JobProcessing { quickFileScan = true },
                sources = new[]
                {
                    new JobSource(DataSourceType.vSphereDataSource)
                    {
                        include = Sel("vm1"),
                        VCenterVMsAppAwareSettings = new vCenterVMsAppAwareSettings
                        {
                            vsssyncoption = "vssfull", genericusername = "admin", genericpassword = "pw",
                            vmsettings = new[] { new vCenterVMAppAwareSetting { id = "vm1", username = "u1", password = "p1" } },
                        },
                    },
                },
            });
            // The flag follows the agent feature, not the stored verifyBackupEnabled, which is
            // true in both cases.
            Assert.Equal(verificationSupported, job.EnableBackupVerification);
            // The stored text "vssfull" maps to VssSyncOption.VssFull.
            Assert.Equal(VssSyncOption.VssFull, job.AppAwareSettings.VssSyncOption);
            Assert.Equal("u1", job.AppAwareSettings.IndividualVMsAppAwareSettings.Single().UserName);

            job.Save();
            var saved = access.LoadJob("j1");
            Assert.Equal(verificationSupported, saved.verifyBackupEnabled);
            // Save writes both the flag and its Specified companion from the agent feature.
            Assert.Equal(verificationSupported, saved.verifyBackupEnabledSpecified);
            // Save writes quickFileScan as false although it was loaded as true;
            // GetDefaultBackupOptions below still reports the stored true.
            Assert.False(saved.processing.quickFileScan);
            Assert.Equal("p1", saved.sources[0].VCenterVMsAppAwareSettings.vmsettings.Single().password);
            Assert.Equal("vm1", saved.sources[0].include.Single().startLocation);
        }

        [Fact]
        public void NewVsphereJobGetsVsphereSourceAndCrashConsistentDefaults()
        {
            // A job created by the agent rather than loaded from a stored config.
            var job = (VSphereJob)Agent().CreateJob(JobType.VSphere, vault);
            job.Name = "VMs";
            job.Save();
            var saved = access.LoadJob(job.JobReference.JobId);
            Assert.Equal(DataSourceType.vSphereDataSource, saved.sources.Single().type);
            Assert.Equal("vSphere", saved.Type);
            // Save writes an app-aware settings object even when none was set.
            Assert.NotNull(saved.sources[0].VCenterVMsAppAwareSettings);

            // Load keeps the id CreateJob assigned, since it is not null.
            var loaded = Load<VSphereJob>(saved);
            Assert.Equal(VssSyncOption.CrashConsistent, loaded.AppAwareSettings.VssSyncOption);
            Assert.Empty(loaded.AppAwareSettings.IndividualVMsAppAwareSettings);
        }

        /// <summary>
        /// Mount support needs both the agent's RandomRestore and the vault's SupportRandomRestore,
        /// but the status follows the agent feature alone: true gives Available even when the vault
        /// lacks support, false gives Undefined.
        /// </summary>
        [Theory]
        [InlineData(true, true, true, MountCapabilityStatus.Available)]
        [InlineData(true, false, false, MountCapabilityStatus.Available)]
        [InlineData(false, true, false, MountCapabilityStatus.Undefined)]
        public void VsphereJobMountNeedsAgentAndVault(bool agentRandomRestore, bool vaultRandomRestore, bool supported, MountCapabilityStatus status)
        {
            access.SetFeatureOption("RandomRestore", agentRandomRestore.ToString());
            access.SetVaultFeature(VaultId, "SupportRandomRestore", vaultRandomRestore.ToString());
            var job = Load<VSphereJob>(new JobConfig { Type = "vSphere" });
            Assert.Equal(supported, job.SupportMount);
            Assert.Equal(status, job.MountCapabilityStatus);
        }

        [Theory]
        [InlineData(VSphereRestoreMode.VirtualMachines, "vm1")]
        [InlineData(VSphereRestoreMode.VirtualDiskFiles, "vm1>disk1")]
        [InlineData(VSphereRestoreMode.FileFolders, "vm1>disk1>dir>f.txt")]
        public void VsphereBrowseTreeOpensAsDeepAsTheRestoreMode(VSphereRestoreMode mode, string expected)
        {
            // With CatalogDownloadPolls at 0 the test calls LoadProcessProgress once and then
            // browses, unlike the polling loop in the UNC catalog test.
            var job = Load<VSphereJob>(new JobConfig { Type = "vSphere" });
            access.CatalogDownloadPolls = 0;
            // Safeset 4 has no password and holds a VM, its disk, a folder and a file.
            access.AddSafeset(VaultId, "j1", new SafesetInfo { id = 4 }, null, Entry("vm1", CatalogEntryKind.VirtualMachine),
                Entry("vm1/disk1", CatalogEntryKind.VirtualDisk), Entry("vm1/disk1/dir", CatalogEntryKind.Folder), Entry("vm1/disk1/dir/f.txt", CatalogEntryKind.File));
            job.LoadProcessProgress(job.DownloadCatalogFromVault(new uint[] { 4 }, null));

            // The loop descends while a node is a container, taking its single child; the mode
            // sets the depth, so VirtualMachines stops at vm1, VirtualDiskFiles at disk1 and
            // FileFolders reaches f.txt.
            INode node = job.GetVSphereCatalogBrowseTree(4, mode).RootNodes.Single();
            string path = node.DisplayName;
            while (node is IContainerNode container)
            {
                node = container.ChildNodes.Single();
                path += ">" + node.DisplayName;
            }
            Assert.Equal(expected, path);
            // The general browse tree shows vm1 as a leaf that cannot be opened.
            Assert.Equal("vm1", job.GetCatalogBrowseTree(4, null).RootNodes.Single().Id);
            Assert.False(job.GetCatalogBrowseTree(4, null).RootNodes.Single() is IContainerNode);
        }

        [Fact]
        public void VsphereDefaultBackupOptionsKeepTheStoredProcessing()
        {
            // With a Linux super type the options report "/" as the separator.
            access.SetSystemInformation(new SystemInformation { osSuperType = OperatingSystemSuperType.Linux });
            var job = Load<VSphereJob>(new JobConfig { Type = "vSphere", processing = new JobProcessing { quickFileScan = true } });
            var options = Assert.IsType<VsphereBackupOptions>(job.GetDefaultBackupOptions());
            Assert.True(options.QuickFileScan);
            Assert.Equal("/", options.FileSystemSeparator);
        }

        // Default restore options of each job type.
        [Theory]
        [InlineData("UNC", typeof(UNCRestoreOptions))]
        [InlineData("vSphere", typeof(VSphereRestoreOptions))]
        [InlineData("VMware", typeof(VMwareRestoreOptions))]
        [InlineData("SharePoint", typeof(SharepointRestoreOptions))]
        [InlineData("ExchangeVSS", typeof(ExchangeVSSRestoreOptions))]
        public void DefaultRestoreOptionsPerJobType(string jobType, Type expected)
        {
            // Each type gets one empty source; only the type string chooses the job class.
            var job = Load<IJob>(new JobConfig { Type = jobType, sources = new[] { new JobSource() } });
            var options = job.GetDefaultRestoreOptions();
            Assert.IsType(expected, options);
            Assert.Equal("j1", options.JobReference.JobId);
            Assert.Equal(LogDetailLevel.Summary, options.LogDetailLevel);
            Assert.True(options.UseAllAvailableBandwidth);
            // Only vSphere options add power-on and restore-mode defaults: no power-on, and whole
            // virtual machines.
            if (options is VSphereRestoreOptions vsphere)
            {
                Assert.False(vsphere.PowerOnVMAfterRestore);
                Assert.Equal(VSphereRestoreMode.VirtualMachines, vsphere.RestoreMode);
            }
        }

        // Exchange VSS mount support needs the agent's CBFS mount and the vault's random restore.
        [Theory]
        [InlineData(MountCapabilityStatus.Available, true, true)]
        [InlineData(MountCapabilityStatus.Available, false, false)]
        [InlineData(MountCapabilityStatus.Undefined, true, false)]
        public void ExchangeVssMountSupport(MountCapabilityStatus cbfs, bool vaultRandomRestore, bool supported)
        {
            // Exchange mount status comes from the agent's CBFS capability; the vault feature
            // affects only SupportMount.
            access.SetMountCapability(MountType.CBFS, cbfs);
            access.SetVaultFeature(VaultId, "SupportRandomRestore", vaultRandomRestore.ToString());
            var job = Load<IJob>(new JobConfig { Type = "ExchangeVSS" });
            Assert.Equal(supported, job.SupportMount);
            Assert.Equal(cbfs, job.MountCapabilityStatus);

            // After GetMountCapabilityStatus is made to fail, both properties fall back to false
            // and Undefined instead of throwing, which shows they query the agent on each read.
            access.FailOperation("GetMountCapabilityStatus", Errors.internalError);
            Assert.False(job.SupportMount);
            Assert.Equal(MountCapabilityStatus.Undefined, job.MountCapabilityStatus);
        }

        // A new job on an agent without default retentions gets them, then saves and loads back the same.
        [Fact]
        public void NewJobAddsMissingRetentionsAndRoundTrips()
        {
            // The agent starts with one custom retention only.
            access.Retentions = new[] { new RetentionSettings { name = "weekly", daysOnline = 10, copiesOnline = 2 } };
            var agent = Agent();
            var job = (UNCJob)agent.CreateJob(JobType.Unc, vault);
            // Creating the job appends the two missing defaults after the existing entry, leaving
            // "weekly" first.
            Assert.Equal(new[] { "weekly", "Daily", "Monthly" }, access.Retentions.Select(r => r.name));

            job.Name = "Share";
            job.Credentials = new NetworkShareCredentials(new JobCredential { username = "bob", password = "pw" });
            job.IncludeItems.Add(new BackupSelectionItem(A, true));
            job.Save();
            string saved = Xml(access.LoadJob(job.JobReference.JobId));
            // The new job takes "weekly", the first retention listed.
            Assert.Contains("<retention>weekly</retention>", saved);
            Assert.Contains("<compression>Faster</compression>", saved);

            var loaded = agent.LoadJob(agent.LoadJobInfoCollection().Single());
            Assert.IsType<UNCJob>(loaded);
            loaded.Save();
            // Loading and saving again without changes gives byte-identical XML.
            Assert.Equal(saved, Xml(access.LoadJob(job.JobReference.JobId)));
        }

        [Fact]
        public void JobOfTypeWithoutClassIsNotLoaded()
        {
            // A stored type that has no business class.
            access.SaveJob(new JobConfig { id = "s1", name = "Sql", Type = "SQLServer" });
            var agent = Agent();
            // Listing the job succeeds; only LoadJob throws NotSupportedException.
            Assert.Throws<NotSupportedException>(() => agent.LoadJob(agent.LoadJobInfoCollection().Single()));
        }

        // Safesets, catalog download to its end, browse tree and search; log levels and hint.
        [Fact]
        public void CatalogDownloadRunsToItsEndAndTheCatalogBrowses()
        {
            var job = Load<UNCJob>(new JobConfig
            {
                Type = "UNC",
                sources = new[] { new JobSource() },
                parameters = new[] { new JobParameter { name = "EncryptionPasswordHint", value = "pet's name" } },
            });
            var time = new DateTime(2024, 5, 1, 22, 0, 0);
            // Safeset 7 is encrypted with "secret" and holds a folder with a file and a subfolder.
            access.AddSafeset(VaultId, "j1", new SafesetInfo { id = 7, backupTime = time, encrypted = true }, "secret",
                Entry(A, CatalogEntryKind.Folder), Entry(A + "/notes.txt", CatalogEntryKind.File), Entry(A + "/sub", CatalogEntryKind.Folder));

            var safeset = job.LoadSafesets().Single();
            // Compared as boxed values, so the id must be the uint 7u to match.
            Assert.Equal(new object[] { 7u, time, true }, new object[] { safeset.Id, safeset.BackupTime, safeset.IsEncrypted });
            Assert.Equal("pet's name", job.EncryptionOptions.PasswordHint);
            // A wrong password fails at once with badData, and browsing before any successful
            // download fails with objectNotFound.
            Assert.Equal(Errors.badData, Assert.Throws<BamsException>(() => job.DownloadCatalogFromVault(new uint[] { 7 }, "wrong")).ErrorCode);
            Assert.Equal(Errors.objectNotFound, Assert.Throws<BamsException>(() => job.GetCatalogBrowseTree(7, null).RootNodes).ErrorCode);

            int processId = job.DownloadCatalogFromVault(new uint[] { 7 }, "secret");
            // Busy-waits until the download process reports it is no longer alive.
            while (job.LoadProcessProgress(processId).IsAlive) { }
            var root = Assert.IsAssignableFrom<IContainerNode>(job.GetCatalogBrowseTree(7, null).RootNodes.Single());
            // Children appear in the order they were added, named by Entry's last path segment.
            Assert.Equal(new[] { "notes.txt", "sub" }, root.ChildNodes.Select(n => n.DisplayName));
            Assert.IsAssignableFrom<IContainerNode>(root.ChildNodes.Last());
            // The root node carries the ids of the safesets it was built from.
            Assert.Equal(new uint[] { 7 }, ((ICatalogNode)root).SafesetIds);
            // A search result's id is the full catalog path, not the display name.
            Assert.Equal(A + "/notes.txt", job.GetCatalogSearcher(new uint[] { 7 }).Search("notes.txt").Single().Id);
        }

        [Theory]
        [InlineData("true", "Summary,Directory,Files")]
        [InlineData(null, "Summary")]
        public void LogDetailLevelsFollowTheAgentsExposedLogOptions(string exposed, string expected)
        {
            // The option is either missing or given as the single value "true".
            access.SetFeatureOption("ExposedLogOptions", exposed == null ? null : new[] { exposed });
            var job = Load<IJob>(new JobConfig { Type = "SharePoint" });
            // Only the exposed option unlocks Directory and Files; without it just Summary is
            // allowed.
            Assert.Equal(expected, string.Join(",", job.LogOptions.AllowableDetailLevels.Select(l => l.OriginalValue)));
            // With no hint parameter stored, the hint is null.
            Assert.Null(job.EncryptionOptions.PasswordHint);
        }
    }
}
