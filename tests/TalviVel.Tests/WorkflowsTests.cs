/*
 * Drives the restore wizard's view models against the InMemoryAgent service held by each test
 * instance. Wizard seeds that service with system information, one vault and the job "Job1",
 * builds an agent through the business module's factory, and loads the job into a
 * WinCCWizardModel. Tests then add safesets, browse objects, datastores or processes to the
 * service and create the page under test. Pages that load in the background are awaited through
 * WaitForChange or completion events, each bounded by Wait.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using TalviVel.AgentService;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Log;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.UI.Shared.Business.Processes;
using TalviVel.UI.Shared.Resources;
using TalviVel.Utility;
using TalviVel.WinCC.Workflows.Code;
using Xunit;

namespace TalviVel.Tests
{
    /// <summary>
    /// The restore wizard's pages on a wizard model holding a module-built agent on the stand-in
    /// agent service and a job loaded from it. One class, so the restore mode page's static
    /// selection is never shared between tests running at once.
    /// </summary>
    public class WorkflowsTests
    {
        /// <summary>
        /// The vault, the job and every safeset use this id, so the job's safesets are found under
        /// its vault.
        /// </summary>
        private const string VaultId = "0b6e9d4e-6a43-4c3b-9e38-2f6d1f1a7c01";
        /// <summary>
        /// Upper bound for every background wait, so a hang fails the test after 30 seconds instead
        /// of blocking the run.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test starts with an empty
        /// service.
        /// </summary>
        private readonly InMemoryAgent service = new InMemoryAgent();

        /// <summary>
        /// A wizard on a vSphere appliance or a Windows server agent, with the job "Job1" of that
        /// type (its encryption password hint set) loaded from the agent.
        /// </summary>
        private WinCCWizardModel Wizard(bool vSphere, string jobType = "vSphere", Constants.Plugins plugin = Constants.Plugins.VSPHERE)
        {
            // vSphere wizards get a Linux appliance with a console address, and the others get a
            // Windows server agent with none.
            var info = new SystemInformation
            {
                systemName = "agent1",
                osType = vSphere ? OperatingSystemType.LINUX : OperatingSystemType.Windows2016,
                osSuperType = vSphere ? OperatingSystemSuperType.Linux : OperatingSystemSuperType.Windows,
                agentType = vSphere ? AgentType.VSphere : AgentType.Server,
                applianceManagementConsoleUrl = vSphere ? "https://appliance.local:8443/" : null
            };
            service.SetSystemInformation(info);
            service.AddVault(new VaultSettings { id = VaultId, retryPeriod = 600, retryDelay = 60 });
            // The hint parameter gives the loaded job an encryption password hint, which is
            // checked later through the safeset page's hint button.
            service.SaveJob(new JobConfig
            {
                id = "job-1", name = "Job1", Type = jobType, vaultId = VaultId,
                parameters = new[] { new JobParameter { name = Constants.Parameters.ENCRYPTIONPASSWORDHINT, value = "pet" } }
            });

            // The requested interface picks the agent kind, and the console Uri is built only for
            // vSphere because the Uri constructor throws on a null string.
            IAgent agent = ModuleAgent.Create(vSphere ? typeof(IVsphereAgent) : typeof(IAgent), service,
                new SystemInfo(info.systemName, info.osType, info.osSuperType, info.agentType, vSphere ? new Uri(info.applianceManagementConsoleUrl) : null));
            // The job is found by name through Single, so the service must hold exactly one
            // "Job1"; this is why each test calls Wizard only once.
            return new WinCCWizardModel
            {
                Agent = agent,
                Job = agent.LoadJob(agent.LoadJobInfoCollection().Single(j => j.Name == "Job1")),
                Plugin = plugin, User = "admin", Password = "secret", Domain = "corp"
            };
        }

        /// <summary>
        /// The month orders the backup times, so a higher month is the newer safeset; encrypted
        /// sets get a password, and each machine name becomes a virtual machine catalog entry.
        /// </summary>
        private void AddSafeset(uint id, int month, bool encrypted, params string[] machines)
        {
            service.AddSafeset(VaultId, "job-1", new SafesetInfo { id = id, backupTime = new DateTime(2026, month, 1), encrypted = encrypted }, encrypted ? "pw" : null,
                machines.Select(m => new CatalogEntry { path = m, name = m, kind = CatalogEntryKind.VirtualMachine }).ToArray());
        }

        /// <summary>
        /// Runs start and waits until the model raises the property's change.
        /// </summary>
        private static void WaitForChange(INotifyPropertyChanged model, string property, Action start)
        {
            using (var raised = new ManualResetEventSlim())
            {
                // The handler is attached before start runs so that a change raised synchronously
                // inside start is not missed.
                PropertyChangedEventHandler handler = (s, e) => { if (e.PropertyName == property) raised.Set(); };
                model.PropertyChanged += handler;
                start();
                Assert.True(raised.Wait(Wait), property + " was not raised");
                model.PropertyChanged -= handler;
            }
        }

        [Fact]
        public void RestoreModePageOffersThePluginsModesAndANewChoiceResetsLaterPages()
        {
            var wizard = Wizard(true);
            // With both feature flags true, neither the agent nor the vault blocks the mount mode,
            // so all three modes are enabled.
            service.SetFeatureOption("RandomRestore", "true");
            service.SetVaultFeature(VaultId, "SupportRandomRestore", "true");
            var page = new RestoreModeViewModel(wizard);
            // Registering later pages and a summary row lets the test see what a new mode choice
            // clears.
            wizard.ViewModels[nameof(RestoreModeViewModel)] = page;
            wizard.ViewModels[nameof(RestoreSummaryViewModel)] = new RestoreSummaryViewModel(wizard);
            wizard.SummaryList["Mode"] = new SummaryItem("Mode", "Virtual machines");

            // The VM mode is selected by default and is the only one checked.
            Assert.Equal(WizardMode.VSPHERE__VM, page.SelectedRestoreMode);
            Assert.Equal(new[] { "Virtual machines", "Virtual disk files", "Files and folders" }, page.RestoreModes.Select(m => m.Name));
            Assert.Equal(new[] { true, false, false }, page.RestoreModes.Select(m => m.IsChecked));
            Assert.All(page.RestoreModes, m => Assert.True(m.IsEnabled));
            Assert.False(page.HasAgentWarning || page.HasVaultWarning);
            // Cleared so the later assertion shows that the checkbox change, not construction, set
            // the flag.
            page.IsChanged = false;

            var raised = new List<string>();
            page.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            // Checking the third mode makes file restore the selected mode.
            page.RestoreModes[2].IsChecked = true;
            Assert.Equal(WizardMode.VSPHERE__FILE, page.SelectedRestoreMode);
            Assert.True(page.IsChanged);
            page.SelectedRestoreMode = WizardMode.VSPHERE__VMDK;
            // Across both changes the page raised exactly one notification, and it names
            // SelectedRestoreMode.
            Assert.Equal(new[] { "SelectedRestoreMode" }, raised);
            // A new choice sets the summary's mode row to null and drops every page registered
            // after the mode page.
            Assert.Null(wizard.SummaryList["Mode"]);
            Assert.Equal(new[] { nameof(RestoreModeViewModel) }, wizard.ViewModels.Keys);
        }

        /// <summary>
        /// Each case turns off one side. The mount mode, third in the list, is disabled, and only
        /// the warning for the side that cannot mount is shown.
        /// </summary>
        [Theory]
        [InlineData("false", "true", true, false)]
        [InlineData("true", "false", false, true)]
        public void MountModeIsDisabledAndWarnedOfWhenTheAgentOrTheVaultCannotMount(string agentMount, string vaultMount, bool agentWarning, bool vaultWarning)
        {
            var wizard = Wizard(true);
            service.SetFeatureOption("RandomRestore", agentMount);
            service.SetVaultFeature(VaultId, "SupportRandomRestore", vaultMount);
            var page = new RestoreModeViewModel(wizard);
            Assert.Equal(new[] { true, true, false }, page.RestoreModes.Select(m => m.IsEnabled));
            Assert.Equal(agentWarning, page.HasAgentWarning);
            Assert.Equal(vaultWarning, page.HasVaultWarning);
        }

        [Fact]
        public void SafesetPagePreselectsTheNewestSetAndDownloadsItsCatalog()
        {
            var wizard = Wizard(true);
            // Safeset 2 is dated a month later and is encrypted, while safeset 1 is not.
            AddSafeset(1, 1, false, "vm1");
            AddSafeset(2, 2, true, "vm1");
            // The password on the options matches the one the encrypted safeset was stored with.
            var options = (VSphereRestoreOptions)wizard.Job.GetDefaultRestoreOptions();
            options.Password = "pw";
            var page = new VRASelectSafesetViewModel(wizard.Agent, wizard.Agent.LoadVaultCollection()[0], wizard.Job, wizard.Job.LoadSafesets(), options);

            // The newest safeset, id 2, is preselected.
            Assert.Equal("2", page.SelectedSafesetId);
            // Because that safeset is encrypted, the password entry and the job's hint button are
            // shown, together with the password-required text.
            Assert.True(page.IsPasswordEncryptionVisible && page.IsPasswordHintButtonVisible);
            Assert.Equal(Messages.EncryptionInfoTextPasswordRequired, page.EncryptionInfoText);
            // This address matches the one given to the agent's SystemInfo in Wizard.
            Assert.Equal("https://appliance.local:8443/", page.ApplianceManagementConsoleURL.ToString());
            // The pair VirtualDiskFiles and VM counts as a change, while FileFolders and FILE does
            // not.
            Assert.True(page.IsRestoreModeChanged(VSphereRestoreMode.VirtualDiskFiles, RestoreMode.VM));
            Assert.False(page.IsRestoreModeChanged(VSphereRestoreMode.FileFolders, RestoreMode.FILE));

            var completed = new ManualResetEventSlim();
            page.DownloadCatalogsFromVaultCompleted += completed.Set;
            // Completion is raised from the background download, and the wait bounds it.
            page.DownloadCatalogsAsync();
            Assert.True(completed.Wait(Wait));

            // An id that matches no safeset keeps the password entry but hides the hint button and
            // switches to the no-password text.
            page.SelectedSafesetId = "999";
            Assert.True(page.IsPasswordEncryptionVisible);
            Assert.False(page.IsPasswordHintButtonVisible);
            Assert.Equal(Messages.EncryptionInfoTextNoPasswordRequired, page.EncryptionInfoText);

            var raised = new List<string>();
            page.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            // Choosing the local location raises its change and shows the alternate path box.
            page.SelectedSafesetLocation = page.AvailableSafesetLocations.Single(l => l.LocationType == SafesetLocationType.LOCAL);
            Assert.Contains("SelectedSafesetLocation", raised);
            Assert.True(page.IsAlternateSafesetLocationVisible);
            // The alternate path is written into the selected location's InternalName.
            page.AlternateSafesetLocationPath = "/backups";
            Assert.Equal("/backups", page.SelectedSafesetLocation.InternalName);
            // Resetting to the vault location hides the alternate path box again.
            page.SetDefaultAvailableSafesetLocationToVault();
            Assert.False(page.IsAlternateSafesetLocationVisible);
        }

        [Fact]
        public void RestartingOrCancellingACatalogDownloadEndsItWithoutAReport()
        {
            var wizard = Wizard(true);
            AddSafeset(1, 1, false, "vm1");
            var page = new VRASelectSafesetViewModel(wizard.Agent, wizard.Agent.LoadVaultCollection()[0], wizard.Job, wizard.Job.LoadSafesets(), wizard.Job.GetDefaultRestoreOptions());
            var reported = new List<string>();
            page.DownloadCatalogsFromVaultFailed += e => reported.Add(e.GetType().Name);
            page.DownloadCatalogsFromVaultCompleted += () => reported.Add("completed");
            // Counts the catalog download processes on the agent, so the test can tell when each
            // request has reached the service.
            Func<int> downloads = () => wizard.Agent.LoadProcessCollection().Count(p => p.Command == ProcessCommandType.CatalogDownload);

            // Each download would end after a second; the second replaces the first and is cancelled.
            page.DownloadCatalogsAsync();
            // Waiting for each process to appear makes sure the restart and the abort act on
            // downloads that have really started.
            Assert.True(SpinWait.SpinUntil(() => downloads() >= 1, Wait));
            page.DownloadCatalogsAsync();
            Assert.True(SpinWait.SpinUntil(() => downloads() >= 2, Wait));
            page.AbortDownloadCatalogsAsync();
            // Three seconds outlasts the one-second run of each download, so any late failure or
            // completion report would have arrived by this point.
            Thread.Sleep(3000);
            // Neither the replaced download nor the aborted one may raise the failed or completed
            // event.
            Assert.Empty(reported);
        }

        [Fact]
        public void BrowseDialogShowsTheSelectedPathBelowTheRemoteMountAndTheConsoleLink()
        {
            var wizard = Wizard(true);
            // Adds a UNC browse root whose id and path lie under the remote mount folder.
            service.AddBrowseObject("UNC", null, new BrowseObject { id = "/mnt/remote/share/dir", name = "dir", path = "/mnt/remote/share/dir" });
            BrowseDialogModel dialog = new DestinationFileViewModel(wizard).BrowseDialogModel;

            dialog.SelectedNode = wizard.Agent.GetObjectBrowseTree(JobType.Unc).RootNodes.Single();
            // The full path drops the /mnt/remote prefix and keeps share/dir.
            Assert.Equal("share/dir", dialog.SelectedNodeFullPath);
            // Setting the flag shows the console link, whose address matches the one given to the
            // agent in Wizard.
            dialog.ShowApplianceManagementConsoleURL = true;
            Assert.True(dialog.ShowApplianceManagementConsoleURL);
            Assert.Equal("https://appliance.local:8443/", dialog.ApplianceManagementConsoleURL.ToString());
        }

        [Fact]
        public void CatalogSelectionAddsCheckedNodesOnceAndRemovesThem()
        {
            var wizard = Wizard(true);
            AddSafeset(1, 1, false, "vm1", "vm2");
            // Downloads safeset 1's catalog, and the empty loop spins until the process is no
            // longer alive so the browse tree below is complete.
            int download = wizard.Job.DownloadCatalogFromVault(new uint[] { 1 }, null);
            while (wizard.Job.LoadProcessProgress(download).IsAlive)
            {
            }
            // The root nodes are the two machines added by AddSafeset.
            var nodes = wizard.Job.GetCatalogBrowseTree(1).RootNodes.ToList().AsReadOnly();
            var page = new SelectDatabasesViewModel(wizard);

            page.ConstructRestoreSelectionItems(nodes, SelectionItemType.File);
            // Adding vm1 a second time must not create a duplicate item.
            page.ConstructRestoreSelectionItems(new ReadOnlyCollection<INode>(nodes.Take(1).ToList()), SelectionItemType.File);
            Assert.Equal(new[] { "vm1", "vm2" }, page.RestoreSelectedItems.Select(i => i.Node.DisplayName));
            // The ToList copy matters because Take is lazy and would otherwise read the collection
            // that Remove is changing.
            page.Remove(page.RestoreSelectedItems.Take(1).ToList());
            Assert.Equal("vm2", page.RestoreSelectedItems.Single().Node.DisplayName);
        }

        [Fact]
        public void SqlInstancesLoadInTheBackgroundAndTheChosenOneSurvivesAReload()
        {
            // A Windows server agent with an ExchangeVSS job, whose SQL instances are browse
            // objects of type SQLServer2012.
            var wizard = Wizard(false, "ExchangeVSS", Constants.Plugins.EXCHANGE_VSS);
            service.AddBrowseObject("SQLServer2012", null, new BrowseObject { id = "i1", name = "MSSQLSERVER", isContainer = true });
            service.AddBrowseObject("SQLServer2012", null, new BrowseObject { id = "i2", name = "SQLEXPRESS", isContainer = true });
            var page = new DestinationSqlInstanceViewModel(wizard);
            // The page copies the wizard's user, password and domain.
            Assert.Equal(new[] { "admin", "secret", "corp" }, new[] { page.Username, page.Password, page.Domain });

            // Reading TargetSqlInstances starts the background load, so the read happens inside
            // start, after the handler is attached.
            WaitForChange(page, "TargetSqlInstances", () => _ = page.TargetSqlInstances);
            Assert.True(page.IsSqlInstanceSelectionEnabled && page.ShowSqlInstanceSelection);
            // Picks the second instance and then reloads; the selection must still name it
            // afterwards.
            page.SelectedSqlInstance = (IContainerNode)page.TargetSqlInstances.Last();
            WaitForChange(page, "TargetSqlInstances", page.LoadSqlInstancesAsync);
            Assert.Equal("SQLEXPRESS", page.SelectedSqlInstance.DisplayName);

            // NT authentication is the default, and choosing SQL authentication turns it off.
            Assert.True(page.IsNTAuthentication);
            page.IsSQLAuthentication = true;
            Assert.False(page.IsNTAuthentication);
        }

        [Fact]
        public void DestinationDatabaseChoicesAreExclusiveAndThePathIsValidated()
        {
            // Original database and default location are the defaults, and choosing the alternates
            // clears both.
            var page = new DestinationDatabaseViewModel(Wizard(false, "ExchangeVSS", Constants.Plugins.EXCHANGE_VSS));
            Assert.True(page.IsOriginalDatabase && page.IsDefaultLocation);
            page.IsAlternateDatabase = true;
            page.IsAlternatePath = true;
            Assert.False(page.IsOriginalDatabase || page.IsDefaultLocation);
            // A whitespace-only path is invalid, while a drive path is valid.
            page.AlternatePath = "   ";
            Assert.False(page.IsValidAlternatePath);
            page.AlternatePath = @"D:\Data";
            Assert.True(page.IsValidAlternatePath);
        }

        /// <summary>
        /// Names that are blank or that contain a comma fail validation.
        /// </summary>
        [Theory]
        [InlineData("Sales2", true)]
        [InlineData("   ", false)]
        [InlineData("Sales,2", false)]
        public void AlternateDatabaseNamesAreValidated(string name, bool valid)
        {
            var page = new DestinationDatabaseViewModel(Wizard(false, "ExchangeVSS", Constants.Plugins.EXCHANGE_VSS)) { AlternateDBName = name };
            Assert.Equal(valid, page.IsValidAlternateDBName);
        }

        [Fact]
        public void DatastoresLoadFromAVsphereAgentAndAreSelectedById()
        {
            var wizard = Wizard(true);
            // Two datastores are given to the service, and the page loads them in the background
            // when the list is first read.
            service.AddDatastore(new Datastore { id = "ds-1", name = "fast" });
            service.AddDatastore(new Datastore { id = "ds-2", name = "large" });
            var page = new DestinationDatastoreViewModel(wizard.Agent);

            WaitForChange(page, "VsphereDatastores", () => _ = page.VsphereDatastores);
            // The order follows the service, and any loaded item can be chosen as the selection.
            Assert.Equal(new[] { "ds-1", "ds-2" }, page.VsphereDatastores.Select(d => d.Id));
            Assert.True(page.IsDatastoreSelectionEnabled);
            page.SelectedVsphereDatastore = page.VsphereDatastores.Last();
            Assert.Equal("large", page.SelectedVsphereDatastore.Name);
        }

        [Fact]
        public void DatastoresOfANonVsphereAgentGoToTheExceptionHandler()
        {
            // A server agent has no datastores to offer: reading the list returns null, and the
            // failure reaches ExceptionCaught from the background load.
            var page = new DestinationDatastoreViewModel(Wizard(false, "ExchangeVSS", Constants.Plugins.EXCHANGE_VSS).Agent);
            var caught = new ManualResetEventSlim();
            page.ExceptionCaught += (s, e) => caught.Set();
            Assert.Null(page.VsphereDatastores);
            Assert.True(caught.Wait(Wait));
            // The loading indicator stays on after the failure.
            Assert.True(page.ShowDatastoreLoading);
        }

        [Fact]
        public void OptionsOfferTheJobsLogLevelsAndWarnOnShareCredentials()
        {
            var wizard = Wizard(true);
            // With the exposed log option on, the page offers every log detail level.
            service.SetFeatureOption("ExposedLogOptions", "true");
            var page = new DestinationFileViewModel(wizard);
            Assert.Equal(LogDetailLevel.All, page.LogDetailLevels);
            Assert.True(page.ShowDefaultPasswordHint);

            // Entering a share user name shows a warning, hides the default password hint and
            // clears the share password.
            page.ShareUserName = "john.doe";
            Assert.True(page.ShowUserNameWarning);
            Assert.False(page.ShowDefaultPasswordHint);
            Assert.Equal("", page.SharePassword);
            // A password has been given, so the password warning stays off.
            page.SharePassword = "abc123";
            Assert.False(page.ShowPasswordWarning);
            page.MountTimeout = "30";
            page.SelectedLogDetailLevel = LogDetailLevel.Files;

            // ResetProperties restores Summary logging, the default user name text, the hint, and
            // a mount timeout of "5".
            page.ResetProperties();
            Assert.Equal(LogDetailLevel.Summary, page.SelectedLogDetailLevel);
            Assert.Equal(Messages.Default_UsernamePassword, page.ShareUserName);
            Assert.True(page.ShowDefaultPasswordHint);
            Assert.Equal("5", page.MountTimeout);
        }

        [Theory]
        [InlineData("1", true)]
        [InlineData("1441", false)]
        [InlineData("2.5", false)]
        public void MountTimeoutMustBeWholeMinutesWithinRange(string minutes, bool valid)
        {
            // Values are minutes: 1 is accepted, 1441 is out of range and 2.5 is not whole. A
            // rejected value shows the warning and reverts the field to "5".
            var page = new OptionsViewModel(Wizard(true));
            page.MountTimeout = minutes;
            Assert.Equal(!valid, page.ShowMountTimeoutWarning);
            Assert.Equal(valid ? minutes : "5", page.MountTimeout);
        }

        [Fact]
        public void SummaryShowsTheRowsWithAShareOrRestoreTitle()
        {
            var wizard = Wizard(true);
            wizard.WizType = WizardType.Mount;
            wizard.SummaryList["Mode"] = new SummaryItem("Mode", "Files and folders");
            // A null row is left out of the summary.
            wizard.SummaryList["Datastore"] = null;
            wizard.SummaryList["Safeset"] = new SummaryItem("Safeset", "2");
            var page = new RestoreSummaryViewModel(wizard);
            // The remaining rows appear in the order they were added.
            Assert.Equal(new[] { "Files and folders", "2" }, page.Summary.Select(i => i.Value));
            // A mount wizard uses the share title, and a restore wizard uses the restore title.
            Assert.Equal(SharedResource.RestoreSummary_ShareTitle, page.SummaryTitle);

            wizard.WizType = WizardType.Restore;
            Assert.Equal(SharedResource.RestoreSummary_RestoreTitle, new RestoreSummaryViewModel(wizard).SummaryTitle);
        }

        [Fact]
        public void ProcessInformationFollowsASqlMountToItsShareAndItsButtonEndsIt()
        {
            var wizard = Wizard(false, "ExchangeVSS", Constants.Plugins.EXCHANGE_VSS);
            service.AddJob(new JobSummary { id = "job-2", name = "Payroll", type = "SQLServer2012" });
            // A live mount of the SQL job with one share path, and a status message in XML whose
            // text has a {0} placeholder filled by its param.
            int processId = service.AddProcess(new ProcessInfo { jobName = "Payroll", command = "Mount" }, new ProcessProgress
            {
                isAlive = true,
                sharePathList = new[] { @"\\agent1\Payroll$" },
                statusMessage = "<message id=\"7\" severity=\"I\"><text>Mounted {0}.</text><param>Payroll</param></message>"
            });
            var page = new ProcessInformationViewModel(wizard.Agent, processId);

            // The job name and the SQL flag follow the process's job name, which matches the
            // SQLServer2012 job added above.
            Assert.Equal("Payroll", page.JobName);
            Assert.True(page.IsSQL && page.ShowNextSteps && !page.IsVSphere);
            Assert.Equal(Messages.ui_NextSteps, page.ToolMessage);
            Assert.Equal(4, page.GRRestoreNextSteps.Length);
            Assert.Equal(Messages.ShareCreated, page.ShareHeader);
            Assert.Equal(Messages.SharePathLabel, page.PathLabel);
            Assert.Equal(string.Empty, page.ObjectLabel);
            Assert.Equal(ButtonText.RestoreWizard_UnshareButtonText, page.ButtonName);

            // The first stop only switches the button to terminate and returns false, and the
            // second stop also returns false.
            Assert.False(page.StopProcess());
            Assert.Equal(ButtonText.RestoreWizard_TerminateProcessButtonText, page.ButtonName);
            Assert.False(page.StopProcess());

            // StartTimer polls the process; once PathList changes, the share path is listed and
            // the label moves to the original-path form.
            WaitForChange(page, "PathList", page.StartTimer);
            Assert.Equal(new[] { @"\\agent1\Payroll$" }, page.PathList);
            Assert.Equal(Messages.ShareOriginalPathLabel, page.PathLabel);
            // The header embeds the status text with its parameter filled in, giving "Mounted
            // Payroll".
            Assert.Equal(string.Format(Messages.ShareNotAvailable, "Mounted Payroll"), page.ShareHeader);
            Assert.Equal(ButtonText.RestoreWizard_DeleteEntryButtonText, page.ButtonName);
            // The third press deletes the entry and returns true, so building the page for the
            // same id afterwards fails with NotFound.
            Assert.True(page.StopProcess());

            var missing = Assert.Throws<ProcessBusinessException>(() => new ProcessInformationViewModel(wizard.Agent, processId));
            Assert.Equal(ProcessBusinessException.ReasonType.NotFound, missing.Reason);

            // Mounts with no share path yet: one still running, one that failed.
            int sharing = service.AddProcess(new ProcessInfo { jobName = "Payroll", command = "Mount" }, new ProcessProgress { isAlive = true });
            // A running mount with no share yet offers no recovery button.
            Assert.False(new ProcessInformationViewModel(wizard.Agent, sharing).ShowRecoveryButton);
            int failed = service.AddProcess(new ProcessInfo { jobName = "Payroll", command = "Mount" }, new ProcessProgress());
            // A default progress is not alive, so with no share path the header reports that the
            // share could not be created.
            Assert.Equal(Messages.FailedToCreateShare, new ProcessInformationViewModel(wizard.Agent, failed).ShareHeader);
        }

        [Theory]
        [InlineData("MaxSSO", "https")]
        [InlineData("NotSupported", "http")]
        public void AgentUriSchemeFollowsTheConsoleMode(string mode, string scheme)
        {
            // MaxSSO gives https, and the other mode here gives http, with the host and port kept.
            Assert.Equal(scheme + "://agent1:2546/", UtilityHelper.BuildAgentUri("agent1", 2546, mode).ToString());
        }

        [Fact]
        public void CredentialFailuresHaveTheirMessages()
        {
            // Each failure reason maps to its own credential message.
            Assert.Equal(Messages.CredentialInsufficientPermission, UtilityHelper.GetMessageByPluginOptionsBusinessException(PluginOptionsBusinessException.ReasonType.PermissionDenied));
            Assert.Equal(Messages.CredentialConnectionFailure, UtilityHelper.GetMessageByPluginOptionsBusinessException(PluginOptionsBusinessException.ReasonType.CommunicationFault));
            Assert.Equal(Messages.CredentialGeneralFailure, UtilityHelper.GetMessageByPluginOptionsBusinessException(PluginOptionsBusinessException.ReasonType.GeneralFailure));
        }
    }
}
