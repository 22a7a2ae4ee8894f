using System;
using System.Collections.ObjectModel;
using TalviVel.Shared;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Encryption;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using System.Collections.Generic;
using System.Linq;
using EncryptionType = TalviVel.UI.Shared.Business.Jobs.Encryption.EncryptionType;

namespace TalviVel.UI.Shared.Business.Agents
{
    /// <summary>
    /// Features the supported software for the agent.
    /// </summary>
    [Serializable]
    public class AgentFeatures : BusinessObject, IAgentFeatures
    {
        /// <summary>
        /// The nullable fields are lazy caches, where null means not fetched yet. Once set they are
        /// never cleared.
        /// </summary>
        private readonly IAgentInternal _agentInternal;
        private ReadOnlyCollection<EncryptionType> _supportedEncryptionMethods;
        private ReadOnlyCollection<CompressionLevel> _supportedCompressionLevels;
        private bool? _supportsWindows2008SystemState;
        private bool? _supportsEnhancedSmtp;
        private bool? _supportsRestoreCatalogWithPassword;
        private bool? _supportsBrowseAlternateSafesetLocation;
        private bool? _supportsLogFiltering;
        private bool? _supportsRandomRestore;
        private bool? _supportsVmApplicationAwareness;
        private bool? _supportsVmGranularRestore;
        private bool? _supportsHyperVGranularRestore;
        private bool? _supportsHyperVRapidVmRestore;
        private bool? _supportsHyperVAppAwareBackup;      
        private bool? _supportIntegratedVCenterManagement;
        private bool? _supportSqlvssGranularRestore;
        private bool? _supportsSqlDatabaseWildcardsSelection;
        private bool? _supportsAgentAssistant;      
        private TimeZoneInfo _timeZoneInfo;
        private bool? _supportsLinuxBareMetalRestore;
        private bool? _supportConsistentSignatures;
        private bool? _supportsSqlServerAwareness;
        private bool? _supportFasterSmallerCompressionLevelsOnly;
        private bool? _supportsCrossUncJobSearch;
        private bool? _supportsSqlServerAwarenessDbRestore;
        private bool? _supportsAutoUpgrade;
        private bool? _supportsUsePortalVaultSettings;
        private bool? _supportsOracleArchiveLogs;
        private bool? _supportsJobRetry;
        private bool? _supportsExposeLogOptions;
        private bool? _supportsVmwareAppAwareBackup;
        private bool? _supportsVmwareRapidVmRecovery;
        private bool? _supportsBackupEntireMachine;
        private bool? _supportsDefaultEncryptionPassword;
        private bool? _supportsSimplifiedScheduler;
        public bool? _supportQuiesceGuestFileSystem;        
        public bool? _supportsWindowsImageRansomwareDetection;
        private bool? _supportsRansomwareDetection;
        private bool? _supportsVmBackupVerification;
        private ReadOnlyCollection<WindowsEventBackupTriggerType> _supportedWindowsEventBackupTriggers;

        /// <summary>
        /// Initializes a new instance of the <see cref="AgentFeatures"/> class.
        /// </summary>        
        internal AgentFeatures(IAgentInternal agentInternal)
        {
            // This may be null when the object is built by the serialization constructor. Any
            // member that reads it then would throw until it is set.
            _agentInternal = agentInternal;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AgentFeatures"/> class.
        /// </summary>
        /// <remarks>
        /// Required by serialization
        /// </remarks>
        protected AgentFeatures()
            : this(null)
        {
        }

        /// <summary>
        /// Gets the supported encryption methods.
        /// </summary>
        /// <remarks>
        /// Throws <see cref="AgentFeaturesBusinessException"/> if the encryption feature option is not populated.
        /// </remarks>        
        public virtual ReadOnlyCollection<EncryptionType> SupportedEncryptionMethods
        {
            get
            {
                // The list is cached only after a successful build. If the getter throws, nothing
                // is stored and the next read asks the agent again.
                _supportedEncryptionMethods = _supportedEncryptionMethods ?? new ReadOnlyCollection<EncryptionType>(GetSupportedEncryptionMethods());
                return _supportedEncryptionMethods;
            }
        }        
        
        private List<EncryptionType> GetSupportedEncryptionMethods()
        {
            // A null result means the option was not loaded, and it throws. An empty array is
            // accepted and gives an empty list; "Unknown" entries are left out.
            var supportedEncryptionIds = GetFeatureOptions(FeatureType.Encryption);
            if (supportedEncryptionIds == null)
            {
                throw new AgentFeaturesBusinessException(AgentFeaturesBusinessException.ReasonType.EncryptionMethodsNotLoaded);
            }

            return supportedEncryptionIds.Where(encryptionMethod => encryptionMethod != TalviVel.Shared.Constants.EncryptionType.Unknown.ToString())
                .Select(encryptionMethod => new EncryptionType(encryptionMethod)).ToList();
        }

        /// <summary>
        /// Gets the supported compression levels.
        /// </summary>
        /// <remarks>
        /// Throws <see cref="AgentFeaturesBusinessException"/> if the compression feature option is not populated.
        /// </remarks>        
        public virtual ReadOnlyCollection<CompressionLevel> SupportedCompressionLevels
        {
            get
            {
                // The Faster/Smaller-only flag is read inside this build and cached on its own,
                // even when the list build later throws.
                _supportedCompressionLevels = _supportedCompressionLevels ?? new ReadOnlyCollection<CompressionLevel>(GetSupportedCompressionLevels());

                return _supportedCompressionLevels;
            }
        }
        
        private List<CompressionLevel> GetSupportedCompressionLevels()
        {
            var compressionLevels = new List<CompressionLevel>();

            // When the agent is limited to Faster and Smaller, the Compression option is never
            // read. In that case a missing option does not throw.
            if (SupportFasterSmallerCompressionLevelsOnly)
            {
                    compressionLevels.AddRange(new List<CompressionLevel> { CompressionLevel.Faster, CompressionLevel.Smaller });
            }
            else
            {
                // A null option throws rather than yielding an empty list, so the property getter
                // never caches a failed load and the next read tries again.
                var supportedCompressionLevelIds = GetFeatureOptions(FeatureType.Compression);
                if (supportedCompressionLevelIds == null)
                {
                    throw new AgentFeaturesBusinessException(AgentFeaturesBusinessException.ReasonType.CompressionLevelsNotLoaded);
                }
                // Values are wrapped as given, with no filtering or de-duplication, so an
                // unrecognised level from the agent still shows up in the list.
                compressionLevels.AddRange(supportedCompressionLevelIds
                    .Select(compressionLevelId => new CompressionLevel(compressionLevelId)));
            }
            return compressionLevels;
        }

        /// <summary>
        /// Gets a value indicating whether system state on Windows 2008 or later is supported.
        /// False, if unknown.
        /// </summary>
        internal bool SupportsWindows2008SystemState
        {
            get
            {
                // Each flag is fetched on first read and then cached for the life of this
                // instance, so a later change on the agent is not seen here.
                _supportsWindows2008SystemState = _supportsWindows2008SystemState ?? GetBooleanFeatureOption(FeatureType.Windows2008SystemState);
                return _supportsWindows2008SystemState.Value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether SMTP notification has enhanced functionality
        /// </summary>
        /// <remarks>
        /// This was originally implemented to detect whether SMTP SSL and Authentication were supported.
        /// </remarks>
        public bool SupportsEnhancedSmtp
        {
            get
            {
                _supportsEnhancedSmtp = _supportsEnhancedSmtp ?? GetBooleanFeatureOption(FeatureType.EnhancedSmtp);
                return _supportsEnhancedSmtp.Value;
            }
        }

        public bool SupportsRestoreCatalogWithPassword
        {
            get
            {
                _supportsRestoreCatalogWithPassword = _supportsRestoreCatalogWithPassword ?? GetBooleanFeatureOption(FeatureType.RestoreCatalogWithPassword);
                return _supportsRestoreCatalogWithPassword.Value;
            }
        }

        public bool SupportsBrowseAlternateSafestLocation
        {
            get
            {
                _supportsBrowseAlternateSafesetLocation = _supportsBrowseAlternateSafesetLocation ?? GetBooleanFeatureOption(FeatureType.BrowseAlternateSafesetLocation);
                return _supportsBrowseAlternateSafesetLocation.Value;
            }
        }

        public virtual bool SupportsLogFiltering
        {
            get
            {
                _supportsLogFiltering = _supportsLogFiltering ?? GetBooleanFeatureOption(FeatureType.LogFiltering);
                return _supportsLogFiltering.Value;
            }
        }

        public virtual bool SupportsRandomRestore
        {
            get
            {
                _supportsRandomRestore = _supportsRandomRestore ?? GetBooleanFeatureOption(FeatureType.RandomRestore);
                return _supportsRandomRestore.Value;
            }
        }

        public virtual bool SupportsVMApplicationAwareness
        {
            get
            {
                _supportsVmApplicationAwareness = _supportsVmApplicationAwareness ?? GetBooleanFeatureOption(FeatureType.ApplicationAwarenessForVirtualMachine);
                return _supportsVmApplicationAwareness.Value;
            }
        }
        public virtual bool SupportsVMGranularRestore
        {
            get
            {
                _supportsVmGranularRestore = _supportsVmGranularRestore ?? GetBooleanFeatureOption(FeatureType.GranularRestoreForVM);
                return _supportsVmGranularRestore.Value;
            }
        }
        public virtual bool SupportsHyperVGranularRestore
        {
            get
            {
                _supportsHyperVGranularRestore = _supportsHyperVGranularRestore ?? GetBooleanFeatureOption(FeatureType.GranularRestoreForHyperV);
                return _supportsHyperVGranularRestore.Value;
            }
        }
        public virtual bool SupportsHyperVRapidVmRestore
        {
            get
            {
                _supportsHyperVRapidVmRestore = _supportsHyperVRapidVmRestore ?? GetBooleanFeatureOption(FeatureType.HyperVRapidVMRestore);
                return _supportsHyperVRapidVmRestore.Value;
            }
        }
        public bool SupportsHyperVAppAwareBackup
        {
            get
            {
                _supportsHyperVAppAwareBackup = _supportsHyperVAppAwareBackup ?? GetBooleanFeatureOption(FeatureType.HyperVApplicationAwarenessForVirtualMachine);
                return _supportsHyperVAppAwareBackup.Value;
            }
        }

        public virtual bool SupportIntegratedVCenterManagement
        {
            get
            {
                _supportIntegratedVCenterManagement = _supportIntegratedVCenterManagement ?? GetBooleanFeatureOption(FeatureType.FutureFeatures);
                return _supportIntegratedVCenterManagement.Value;
            }
        }
        public virtual bool SupportSQLVSSGranularRestore
        {
            get
            {
                _supportSqlvssGranularRestore = _supportSqlvssGranularRestore ?? GetBooleanFeatureOption(FeatureType.GranularRestoreForSqlVss);
                return _supportSqlvssGranularRestore.Value;
            }
        }
        public virtual bool SupportsSQLDatabaseWildcardsSelection
        {
            get
            {
                _supportsSqlDatabaseWildcardsSelection = _supportsSqlDatabaseWildcardsSelection ?? GetBooleanFeatureOption(FeatureType.IsOnDemandIndexingEnabled);
                return _supportsSqlDatabaseWildcardsSelection.Value;
            }
        }
        public virtual bool SupportsAgentAssistant
        {
            get
            {
                if (!_supportsAgentAssistant.HasValue)
                {
                    _supportsAgentAssistant = GetNullableBooleanFeatureOption(FeatureType.SupportOfAgentAssistant);
                }
                // Null means the agent gave no answer for this option, and it is treated as
                // supported, unlike the other flags, which default to false. Because HasValue
                // stays false after a null fetch, the agent is asked again on every read until it
                // returns a value.
                return _supportsAgentAssistant == null || _supportsAgentAssistant.Value;
            }
        }

        /// <summary>
        /// Gets the agent time zone.
        /// </summary>
        /// <remarks>
        /// Result cached for performance.
        /// Throws <see cref="AgentFeaturesBusinessException"/> if TimeZone is not supported.
        /// </remarks>
        public virtual TimeZoneInfo TimeZoneInfo
        {
            // A missing or empty TimeZone option gives null. Null is never cached, so every read
            // asks the agent again until it answers.
            get { return _timeZoneInfo = _timeZoneInfo ?? GetTimeZoneInfo(); }
        }

        internal TimeZoneInfo GetTimeZoneInfo()
        {
            var timeZone = GetFeatureOptions(FeatureType.TimeZone);

            // Only the first value is used, and any further values are ignored.
            return timeZone == null || timeZone.Length == 0 ? null : AgentTimeZone.FromString(timeZone[0]);
        }

        /// <summary>
        /// Determines whether this feature has system state system files.
        /// </summary>
        /// <returns>
        /// whether this feature has system state system files.
        /// </returns>
        public bool SupportsSystemStateSystemFiles
        {
            // This is worked out from the cached system info, with no feature query to the agent,
            // so it is not cached here.
            get { return _agentInternal.SystemInfo.OSType.IsPreVistaWindows(); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has system state.
        /// </summary>
        public bool SupportsSystemState
        {
            get
            {
                // Windows agents only, and never for VirtualServer agents. On Windows 2008 the
                // agent's Windows2008SystemState option must also be true. Other Windows versions
                // need no agent query at all.
                return 
                    _agentInternal.SystemInfo.OsSuperType == OperatingSystemSuperType.Windows
                    && !_agentInternal.SystemInfo.AgentType.Equals(AgentType.VirtualServer)
                    && (!_agentInternal.SystemInfo.OSType.Equals(OperatingSystemType.Windows2008) || SupportsWindows2008SystemState)
                    ;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has bare metal restore support.
        /// </summary>
        public bool SupportsBareMetalRestore
        {
            // This uses the same OS and agent-type rule as system state, without the Windows 2008
            // check, and it asks the agent nothing.
            get { return _agentInternal.SystemInfo.OsSuperType == OperatingSystemSuperType.Windows && !_agentInternal.SystemInfo.AgentType.Equals(AgentType.VirtualServer); }
        }

        /// <summary>
        /// Gets a value indicating whether Linux BMR is supported  by agent.
        /// </summary>
        public bool SupportsLinuxBareMetalRestore
        {
            get
            {
                _supportsLinuxBareMetalRestore = _supportsLinuxBareMetalRestore ?? GetBooleanFeatureOption(FeatureType.LinuxBareMetalRestore);
                return _supportsLinuxBareMetalRestore.Value;
            }
        }

        /// <summary>
        /// Gets whether agent supports email configuration test.
        /// </summary>
        public virtual bool SupportsEmailConfigurationTest
        {
            // Passed straight through from the agent and not cached here.
            get { return _agentInternal.CanTestEmailConfiguration; }
        }

        /// <summary>
        /// Determines whether agent supports if path retrieval.
        /// </summary>
        /// <returns>whether the agent support path retrieval</returns>
        public  bool SupportsLogFilePathRetrieval
        {
            // Passed straight through from the agent and not cached here.
            get { return _agentInternal.CanRetrievePathForLogFile; }
        }

        /// <summary>
        /// Determines whether agent supports consistent patches info.
        /// </summary>
        /// <returns>whether the agent support consistent patches info</returns>
        public bool SupportConsistentSignatures
        {
            get
            {
                _supportConsistentSignatures = _supportConsistentSignatures ?? GetBooleanFeatureOption(FeatureType.SupportConsistentSignatures);
                return _supportConsistentSignatures.Value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has application awareness support.
        /// </summary>
        public bool SupportsApplicationAwareness
        {
            // This is an alias, so it shares the SQL Server awareness cache and the agent query
            // with that property.
            get { return SupportsSQLServerAwareness; }
        }

        /// <summary>
        /// Gets a value indicating whether SQL Server awareness is supported.
        /// </summary>
        public bool SupportsSQLServerAwareness
        {
            get
            {
                _supportsSqlServerAwareness = _supportsSqlServerAwareness ?? GetBooleanFeatureOption(FeatureType.IsSqlServerAwarenessEnabled);
                return _supportsSqlServerAwareness.Value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether faster and smaller compression levels are supported only.
        /// </summary>
        public bool SupportFasterSmallerCompressionLevelsOnly
        {
            get
            {
                // This flag decides whether SupportedCompressionLevels asks the agent for its list
                // at all.
                _supportFasterSmallerCompressionLevelsOnly = _supportFasterSmallerCompressionLevelsOnly ?? GetBooleanFeatureOption(FeatureType.SupportFasterSmallerCompressionLevelsJobOnly);
                return _supportFasterSmallerCompressionLevelsOnly.Value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether cross-UNC jobs search is supported.
        /// </summary>
        public bool SupportsCrossUncJobsSearch
        {
            get
            {
                _supportsCrossUncJobSearch = _supportsCrossUncJobSearch ?? GetBooleanFeatureOption(FeatureType.SupportsCrossUncJobSearch);
                return _supportsCrossUncJobSearch.Value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether SQL Server awareness DB restore support.
        /// </summary>
        public bool SupportsSqlServerAwarenessDbRestore
        {
            get
            {
                // This option is looked up by its literal name rather than through FeatureType, so
                // a rename in FeatureType does not reach it.
                _supportsSqlServerAwarenessDbRestore = _supportsSqlServerAwarenessDbRestore ?? GetBooleanFeatureOption("IMAGE_SUPPORT_SQL_SERVER_AWARENESS_RESTORE");
                return _supportsSqlServerAwarenessDbRestore.Value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether auto upgrade is supported.
        /// </summary>
        public bool SupportsAutoUpgrade
        {
            get
            {
                _supportsAutoUpgrade = _supportsAutoUpgrade ?? GetBooleanFeatureOption(FeatureType.AgentAutoUpgrade);
                return _supportsAutoUpgrade.Value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether "Use Portal Vault Settings" is supported.
        /// </summary>
        public bool SupportsUsePortalVaultSettings
        {
            get
            {
                _supportsUsePortalVaultSettings = _supportsUsePortalVaultSettings ?? GetBooleanFeatureOption(FeatureType.DataCenterAwarenessInCloud);
                return _supportsUsePortalVaultSettings.Value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether Oracle archive logs are supported.
        /// </summary>
        public bool SupportsOracleArchiveLogs
        {
            get
            {
                _supportsOracleArchiveLogs = _supportsOracleArchiveLogs ?? GetBooleanFeatureOption(FeatureType.BackupOracleArchivesLogs);
                return _supportsOracleArchiveLogs.Value;
            }
        }
        /// <summary>
        /// Gets a value indicating whether part jobs retry is supported by agent.
        /// </summary>
        public virtual bool SupportsJobRetry
        {
            get
            {
                _supportsJobRetry = _supportsJobRetry ?? GetBooleanFeatureOption(FeatureType.EnableJobRetry);
                return _supportsJobRetry.Value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether "expose log options" is by agent.
        /// </summary>
        public bool SupportsExposeLogOptions
        {
            get
            {
                _supportsExposeLogOptions = _supportsExposeLogOptions ?? GetBooleanFeatureOption(FeatureType.ExposedLogOptions);
                return _supportsExposeLogOptions.Value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether VMware application aware backup is by agent.
        /// </summary>
        public bool SupportsVmwareAppAwareBackup
        {
            get
            {
                _supportsVmwareAppAwareBackup = _supportsVmwareAppAwareBackup ?? GetBooleanFeatureOption(FeatureType.VMwareApplicationAwarenessForVirtualMachine);
                return _supportsVmwareAppAwareBackup.Value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether VMware Rapid VM recovery is supported by the agent.
        /// </summary>
        public bool SupportsVmwareRapidVMRecovery
        {
            get
            {
                _supportsVmwareRapidVmRecovery = _supportsVmwareRapidVmRecovery ?? GetBooleanFeatureOption(FeatureType.VMWareRapidVMRecoveryOption);
                return _supportsVmwareRapidVmRecovery.Value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether entire machine backup is supported.
        /// </summary>
        public bool SupportsBackupEntireMachine
        {
            get
            {
                _supportsBackupEntireMachine = _supportsBackupEntireMachine ?? GetBooleanFeatureOption(FeatureType.BackupEntireMachine);
                return _supportsBackupEntireMachine.Value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether system default encryption password is supported.
        /// </summary>
        public bool SupportsDefaultEncryptionPassword
        {
            get
            {
                _supportsDefaultEncryptionPassword = _supportsDefaultEncryptionPassword ?? GetBooleanFeatureOption(FeatureType.IsDefaultEncryptionPasswordSupported);
                return _supportsDefaultEncryptionPassword.Value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether simplified scheduler is supported.
        /// </summary>
        public bool SupportsSimplifiedScheduler
        {
            get
            {
                _supportsSimplifiedScheduler = _supportsSimplifiedScheduler ?? GetBooleanFeatureOption(FeatureType.SupportSimplifiedScheduler);
                return _supportsSimplifiedScheduler.Value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether quiesce guest file system is supported.
        /// </summary>
        public bool SupportsQuiesceGuestFileSystem
        {
            get
            {
                _supportQuiesceGuestFileSystem = _supportQuiesceGuestFileSystem ?? GetBooleanFeatureOption(FeatureType.QuiesceGuestFileSystemForVMBackup);
                return _supportQuiesceGuestFileSystem.Value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether windows images ransomware detection supported.
        /// False if unknown.
        /// </summary>
        public bool SupportsWindowsImageRansomwareDetection
        {
            get
            {
                // The ?? operator binds looser than &&, so the flag and the job-type check are
                // cached together as one result. When the flag is false, short-circuiting skips
                // LoadJobTypes.
                _supportsWindowsImageRansomwareDetection = _supportsWindowsImageRansomwareDetection ?? GetBooleanFeatureOption(FeatureType.WindowsRansomwareDetection) && SupportsWindowsImageJob();
                return _supportsWindowsImageRansomwareDetection.Value;
            }
        }

        private bool SupportsWindowsImageJob()
        {
            // Checks the OS first so that non-Windows agents never trigger LoadJobTypes.
            return _agentInternal.SystemInfo.OsSuperType == OperatingSystemSuperType.Windows && _agentInternal.LoadJobTypes().Contains(JobType.VolumeImage);
        }

        /// <summary>
        /// Gets a value indicating whether local file backup and image backup ransomware detection supported.
        /// False if unknown.
        /// </summary>
        public bool SupportsRansomwareDetection
        {
            get
            {
                // The ?? operator binds looser than || and &&, so the cache is checked first and
                // the whole OR chain runs only when nothing is cached. Any of the three sources
                // makes this true: the Windows local-file flag together with the local-file job
                // type, the Linux flag, or Windows image detection.
                _supportsRansomwareDetection = _supportsRansomwareDetection ?? (GetBooleanFeatureOption(FeatureType.RansomwareDetection)  && SupportsWindowsLocalFileJob())
                                              || GetBooleanFeatureOption(FeatureType.LinuxRansomwareDetection)
                                              || SupportsWindowsImageRansomwareDetection;
                return _supportsRansomwareDetection.Value;
            }
        }

        private bool SupportsWindowsLocalFileJob()
        {
            // Checks the OS first so that non-Windows agents never trigger LoadJobTypes.
            return _agentInternal.SystemInfo.OsSuperType == OperatingSystemSuperType.Windows && _agentInternal.LoadJobTypes().Contains(JobType.LocalFile);
        }

        /// <summary>
        /// Gets a value indicating whether vm backup ransomware verfication supported.
        /// </summary>
        public bool SupportsVmBackupVerification
        {
            get
            {
                _supportsVmBackupVerification = _supportsVmBackupVerification ?? GetBooleanFeatureOption(FeatureType.RansomwarePostBackupVerification);
                return _supportsVmBackupVerification.Value;
            }
        }

        /// <summary>
        /// Gets supported windows event backup triggers
        /// </summary>
        public ReadOnlyCollection<WindowsEventBackupTriggerType> SupportedWindowsEventBackupTriggers
        {
            get
            {
                // The result is never null, so it is fetched once and cached even when it is
                // empty.
                return _supportedWindowsEventBackupTriggers ?? (_supportedWindowsEventBackupTriggers = GetSupportedEventTriggers());
            }
        }

        private ReadOnlyCollection<WindowsEventBackupTriggerType> GetSupportedEventTriggers()
        {
            var supportedTriggersResult = new List<WindowsEventBackupTriggerType>();
            var eventTriggerIds = GetFeatureOptions(FeatureType.WindowsEventTrigger);
            // Both a null and an empty option give an empty collection here, never an exception.
            // Triggers the wrapper marks as unknown are dropped.
            if (eventTriggerIds != null && eventTriggerIds.Any())
            {
                var knownEvents = eventTriggerIds.Select(eventTrigger => new WindowsEventBackupTriggerType(eventTrigger))
                    .Where(evt => !evt.IsUnknown);
                supportedTriggersResult.AddRange(knownEvents);
            }

            return new ReadOnlyCollection<WindowsEventBackupTriggerType>(supportedTriggersResult);
        }

        /// <summary>
        /// Gets the boolean feature option.
        /// </summary>
        /// <param name="featureOption">The feature option.</param>
        /// <param name="valueIfNotFound">The value if the given <paramref name="featureOption"/> could not be found.</param>
        /// <returns><paramref name="valueIfNotFound"/> or value of the <paramref name="featureOption"/>.</returns>
        internal bool GetBooleanFeatureOption(FeatureType featureOption, bool valueIfNotFound = false)
        {
            // The enum member name is sent as the option key, so renaming a FeatureType member
            // changes what is asked of the agent.
            return GetBooleanFeatureOption(featureOption.ToString(), valueIfNotFound);
        }

        internal bool GetBooleanFeatureOption(string featureOption, bool valueIfNotFound = false)
        {
            var optionValue = GetNullableBooleanFeatureOption(featureOption);
            // Unknown options fall back to valueIfNotFound, which defaults to false. Every cached
            // flag in this class relies on that default.
            return optionValue != null ? optionValue.Value : valueIfNotFound;
        }

        /// <summary>
        /// Gets the nullable boolean feature option.
        /// </summary>
        /// <param name="featureOption">The feature option.</param>
        /// <returns>Boolean value or <see langword="null" /> if value could not be found in feature <paramref name="featureOption"/>.</returns>
        internal bool? GetNullableBooleanFeatureOption(FeatureType featureOption)
        {
            return GetNullableBooleanFeatureOption(featureOption.ToString());
        }

        /// <summary>
        /// Only the first option value is read, and it must parse as "true" or "false" in any
        /// letter case. Any other text makes bool.Parse throw, and that surfaces as
        /// CannotLoadTheFeature. Agent errors (BamsException) are kept apart as
        /// CannotLoadTheFeatureFromAgent so callers can tell a failed call from a bad value.
        /// </summary>
        internal bool? GetNullableBooleanFeatureOption(string featureOption)
        {
            try
            {
                string[] featureOptions = GetFeatureOptions(featureOption);
                if (featureOptions != null && featureOptions.Length != 0)
                {
                    return bool.Parse(featureOptions[0]);
                }

                // No value and an empty array both mean the option is unknown. This is different
                // from a parse failure, which throws.
                return null;
            }
            catch (BamsException ex)
            {
                throw new AgentFeaturesBusinessException(AgentFeaturesBusinessException.ReasonType.CannotLoadTheFeatureFromAgent, ex);
            }
            catch (Exception ex)
            {
                throw new AgentFeaturesBusinessException(AgentFeaturesBusinessException.ReasonType.CannotLoadTheFeature, ex);
            }            
        }

        /// <summary>
        /// Virtual so that tests or subclasses can supply option values without an agent.
        /// </summary>
        internal virtual string[] GetFeatureOptions(FeatureType featureOption)
        {
            return GetFeatureOptions(featureOption.ToString());
        }

        /// <summary>
        /// Every feature lookup in the class goes through this one method, so overriding it changes
        /// them all.
        /// </summary>
        internal virtual string[] GetFeatureOptions(string featureOption)
        {
            return _agentInternal.GetFeatureOptions(featureOption);
        }
    }
}
