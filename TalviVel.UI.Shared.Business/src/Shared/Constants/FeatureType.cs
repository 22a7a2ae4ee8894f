/*
 * Each member takes its default value from its place in the list, counting from 0. Inserting or
 * reordering members changes the number of every later member, but not its name. So keys sent by
 * name stay the same, while anything that stores the number does not.
 */
namespace TalviVel.Shared.Constants
{
    /// <summary>
    /// Agent feature options; the member name is the option key sent to the agent.
    /// </summary>
    public enum FeatureType
    {
        /// <summary>
        /// Encryption has the value 0, so a FeatureType field that was never assigned reads as
        /// Encryption.
        /// </summary>
        Encryption,
        Compression,
        Windows2008SystemState,
        EnhancedSmtp,
        RestoreCatalogWithPassword,
        BrowseAlternateSafesetLocation,
        LogFiltering,
        RandomRestore,
        ApplicationAwarenessForVirtualMachine,
        GranularRestoreForVM,
        GranularRestoreForHyperV,
        HyperVRapidVMRestore,
        HyperVApplicationAwarenessForVirtualMachine,
        FutureFeatures,
        GranularRestoreForSqlVss,
        IsOnDemandIndexingEnabled,
        SupportOfAgentAssistant,
        TimeZone,
        LinuxBareMetalRestore,
        SupportConsistentSignatures,
        IsSqlServerAwarenessEnabled,
        SupportFasterSmallerCompressionLevelsJobOnly,
        SupportsCrossUncJobSearch,
        AgentAutoUpgrade,
        DataCenterAwarenessInCloud,
        BackupOracleArchivesLogs,
        EnableJobRetry,
        ExposedLogOptions,
        VMwareApplicationAwarenessForVirtualMachine,
        VMWareRapidVMRecoveryOption,
        BackupEntireMachine,
        IsDefaultEncryptionPasswordSupported,
        SupportSimplifiedScheduler,
        QuiesceGuestFileSystemForVMBackup,
        WindowsRansomwareDetection,
        RansomwareDetection,
        LinuxRansomwareDetection,
        RansomwarePostBackupVerification,
        /// <summary>
        /// WindowsEventTrigger is last, with the value 38. A member added after it leaves all
        /// earlier numbers unchanged.
        /// </summary>
        WindowsEventTrigger
    }
}
