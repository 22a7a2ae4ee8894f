/*
 * Defines two VMware job types. VMwareJob only supplies VMware restore defaults. VSphereJob adds
 * backup verification, catalog browsing in a chosen restore mode, mount capability checks and
 * application-aware settings. Its verification flag is read from the config only when the agent
 * reports support, and ToSoapObject gates it the same way when sending it back.
 * LoadAppAwareSettings reads the first source's vCenter settings into AppAwareSettings, and
 * ToSoapObject writes AppAwareSettings back onto the first source, so the two form a round trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Browsing.Vsphere.Catalog;
using TalviVel.UI.Shared.Business.Jobs.AppAware;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.UI.Shared.Business.Utils;
using TalviVel.UI.Shared.Business.Vaults;

namespace TalviVel.UI.Shared.Business.Jobs
{
    public class VMwareJob : AbstractJob
    {
        internal VMwareJob(JobConfig jobConfig, AgentConfiguration agentConfiguration, IAgentInternal agent)
            : base(jobConfig, agentConfiguration, agent)
        {

        }

        internal VMwareJob(AgentConfiguration agentConfiguration, IAgentInternal agent, VaultReference vaultReference)
            : base(agentConfiguration, agent, vaultReference)
        {

        }


        public override AbstractRestoreOptions GetDefaultRestoreOptions()
        {
            return base.GetDefaultRestoreOptions(new VMwareRestoreOptions());
        }
    }

    [Serializable]
    public class VSphereJob : AbstractJob, IVSphereJob
    {
        public bool EnableBackupVerification { get; set; }

        internal VSphereJob(JobConfig jobConfig, AgentConfiguration agentConfiguration, IAgentInternal agent) : base(jobConfig, agentConfiguration, agent)
        {
            // Without agent support, EnableBackupVerification stays false whatever the config
            // says.
            if (agent.AgentFeatures.SupportsVmBackupVerification)
            {
                EnableBackupVerification = jobConfig.verifyBackupEnabled;
            }
        }

        internal VSphereJob(AgentConfiguration agentConfiguration, IAgentInternal agent, VaultReference vaultReference) : base(agentConfiguration, agent, vaultReference) { }

        internal VSphereJob(IAgentInternal agent) : base(agent)
        {
        }
         
        public override IBrowseTree GetCatalogBrowseTree(IEnumerable<uint> safesetIds, PropertyBag propertyBag = null)
        {
            // The base override always browses in VirtualMachines mode; callers that need another
            // mode use GetVSphereCatalogBrowseTree.
            return new VsphereCatalogBrowseTree(agent, jobReference, safesetIds, VSphereRestoreMode.VirtualMachines);
        }

        public IBrowseTree GetVSphereCatalogBrowseTree(IEnumerable<uint> safesetIds, VSphereRestoreMode restoreMode)
        {
            return new VsphereCatalogBrowseTree(agent, jobReference, safesetIds, restoreMode);
        }

        public IBrowseTree GetVSphereCatalogBrowseTree(uint safesetId, VSphereRestoreMode restoreMode)
        {
            // Wraps the single safeset id in a one-item list and delegates to the list overload.
            return GetVSphereCatalogBrowseTree(new List<uint> { safesetId }, restoreMode);
        }

        public override BackupOptions GetDefaultBackupOptions()
        {
            // Uses the processing section from the base ToSoapObject rather than this override, so
            // the quickFileScan change made below is not reflected in these defaults.
            return new VsphereBackupOptions(base.ToSoapObject().processing, agent.GetFileSystemSeparator());
        }

        public override AbstractRestoreOptions GetDefaultRestoreOptions()
        {
            var options = base.GetDefaultRestoreOptions(new VSphereRestoreOptions()) as VSphereRestoreOptions;
            // Powering on the restored VM is forced off in the defaults, whatever the base filled
            // in.
            options.PowerOnVMAfterRestore = false;
            return options;
        }

        internal override JobConfig ToSoapObject()
        {
            var job = base.ToSoapObject();
            job.Type = JobTypeName.VMwareESXJob;
            
            // vsphere source is required no matter what
            if (job.sources == null)
            {
                // Unlike the UNC job, extra sources are kept, and each one receives the same
                // include and exclude lists.
                job.sources = new JobSource[] { new JobSource(DataSourceType.vSphereDataSource) };
            }

            foreach (var source in job.sources)
            {
                source.include = includeItemCollection.ToSoapObject();
                source.exclude = excludeItemCollection.ToSoapObject();
            }

            // Only the first source carries the vCenter settings; with AppAwareSettings null, an
            // empty settings object is sent instead.
            job.sources[0].VCenterVMsAppAwareSettings = (AppAwareSettings == null) ? new vCenterVMsAppAwareSettings() : AppAwareSettings.ToSoapVCenterObject();

            // Since we run vss on every backup QuickFileScan is not required.
            job.processing.quickFileScan = false;

            // always send verify flags but if agent does not support use false value
            if (agent.AgentFeatures.SupportsVmBackupVerification)
            {
                job.verifyBackupEnabled = EnableBackupVerification;
                job.verifyBackupEnabledSpecified = true;
            }
            else
            {
                job.verifyBackupEnabled = false;
                job.verifyBackupEnabledSpecified = false;
            }
            return job;
        }

        // A mount of this type can be done on any safeset in the job
        public override bool SupportMount
        {
            get
            {
                // Mounting requires random restore support from both the agent and the vault
                // features.
                return AgentSupportMount() && GetVaultFeatures().SupportRandomRestore;
            }
        }

        private bool AgentSupportMount()
        {
            return agent.AgentFeatures.SupportsRandomRestore;
        }
        
        // support single VM Mount
        public bool SupportSingleVMMount()
        {
            // The cast throws InvalidCastException if the agent is not a VsphereAgent.
            return ((VsphereAgent)agent).SupportSingleVMMount();
        }

        public override MountCapabilityStatus MountCapabilityStatus
        {
            get
            {
                // This checks only the agent, not the vault, so it can report Available while
                // SupportMount is false.
                if (AgentSupportMount())
                {
                    return MountCapabilityStatus.Available;
                }
                return MountCapabilityStatus.Undefined;
            }
        }

        protected override void LoadAppAwareSettings(JobConfig jobConfig)
        {
            // With no sources, AppAwareSettings is left untouched rather than reset to defaults.
            if (jobConfig.sources == null || !jobConfig.sources.Any())
            {
                return;
            }

            // Crash-consistent is the fallback when the first source has no vCenter settings.
            AppAwareSettings = new VmAppAwareSettings {VssSyncOption = VssSyncOption.CrashConsistent};
            vCenterVMsAppAwareSettings soapAppAwareSettings = jobConfig.sources[0].VCenterVMsAppAwareSettings;

            if (soapAppAwareSettings == null)
            {
                return;
            }

            AppAwareSettings.VssSyncOption = soapAppAwareSettings.vsssyncoption.FromVSphereString();
            AppAwareSettings.UserName = soapAppAwareSettings.genericusername;
            AppAwareSettings.Password = soapAppAwareSettings.genericpassword;
            if (soapAppAwareSettings.vmsettings != null && soapAppAwareSettings.vmsettings.Any())
            {
                // Each per-VM entry copies its id and credentials and is appended to the
                // individual list.
                AppAwareSettings.IndividualVMsAppAwareSettings.AddRange(soapAppAwareSettings.vmsettings.Select(s => new IndividualVmAppAwareSettings
                {
                    Id = s.id,
                    UserName = s.username,
                    Password = s.password,
                }));
            }
        }
    }
}
