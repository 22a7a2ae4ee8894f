using System;
using System.Management;

namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
    /// <summary>Provides access to Logical Disk information on a computer.</summary>
    public class LogicalDisk
    {
        /// <summary>
        /// As with partitions, missing or unconvertible properties leave these at their type
        /// default.
        /// </summary>
        private bool diskCompressed;
        private bool diskConfigManagerUserConfig;
        private bool diskErrorCleared;
        private bool diskPowerManagementSupported;
        private bool diskQuotasDisabled;
        private bool diskQuotasIncomplete;
        private bool diskQuotasRebuilding;
        private bool diskSupportsDiskQuotas;
        private bool diskSupportsFileBasedCompression;
        private bool diskVolumeDirty;
        private DateTime diskInstallDate;
        private ulong diskBlockSize;
        private uint diskConfigManagerErrorCode;
        private ulong diskFreeSpace;
        private uint diskLastErrorCode;
        private uint diskMaximumComponentLength;
        /// <summary>
        /// MediaType is kept as a raw number because no enum is applied to it.
        /// </summary>
        private uint diskMediaType;
        private ulong diskNumberOfBlocks;
        private ulong diskSize;
        /// <summary>
        /// Access and DriveType have no initializer, so they hold their zero value until read.
        /// </summary>
        private LogicalDiskAccess diskAccess;
        private LogicalDiskDriveType diskDriveType;
        /// <summary>
        /// Empty defaults stay empty when WMI reports the property with no value.
        /// </summary>
        private string diskCaption = string.Empty;
        private string diskCreationClassName = string.Empty;
        private string diskDescription = string.Empty;
        private string diskDeviceID = string.Empty;
        private string diskErrorDescription = string.Empty;
        private string diskErrorMethodology = string.Empty;
        private string diskFileSystem = string.Empty;
        private string diskName = string.Empty;
        private string diskPNPDeviceID = string.Empty;
        private string diskProviderName = string.Empty;
        private string diskPurpose = string.Empty;
        private string diskSystemCreationClassName = string.Empty;
        private string diskSystemName = string.Empty;
        private string diskVolumeName = string.Empty;
        private string diskVolumeSerialNumber = string.Empty;
        private LogicalDiskAvailability diskAvailability = LogicalDiskAvailability.Unknown;
        private LogicalDiskStatus diskStatus = LogicalDiskStatus.Unknown;
        private LogicalDiskStatusInfo diskStatusInfo = LogicalDiskStatusInfo.Unknown;

        /// <summary>Creates an instance of a LogicalDisk.</summary>
        /// <param name="baseLogicalDisk">A LogicalDisk <see cref="ManagementObject"/>.</param>
        public LogicalDisk(ManagementObject baseLogicalDisk)
        {
            // All state is read once here; the object is a snapshot and never refreshes.
            LoadProperties(baseLogicalDisk);
        }

        /// <summary>Gets the access to the Logical Disk.</summary>
        public LogicalDiskAccess Access => diskAccess;

        /// <summary>Gets the availability of the Logical Disk.</summary>
        public LogicalDiskAvailability Availability => diskAvailability;

        /// <summary>Gets the block size of the Logical Disk.</summary>
        public ulong BlockSize => diskBlockSize;

        /// <summary>Gets the caption of the Logical Disk.</summary>
        public string Caption => diskCaption;

        /// <summary>Gets a value indicating whether the Logical Disk is compressed.</summary>
        public bool Compressed => diskCompressed;

        /// <summary>Gets the configured error code for the Logical Disk.</summary>
        public uint ConfigManagerErrorCode => diskConfigManagerErrorCode;

        /// <summary>Gets a value indicating whether the Logical Disk uses user configured options.</summary>
        public bool ConfigManagerUserConfig => diskConfigManagerUserConfig;

        /// <summary>Gets the creation class name of the Logical Disk.</summary>
        public string CreationClassName => diskCreationClassName;

        /// <summary>Gets the description of the Logical Disk.</summary>
        public string Description => diskDescription;

        /// <summary>Gets the device id of the Logical Disk.</summary>
        public string DeviceID => diskDeviceID;

        /// <summary>Gets the drive type of the Logical Disk.</summary>
        public LogicalDiskDriveType DriveType => diskDriveType;

        /// <summary>Gets a value indicating whether the error on the Logical Disk has been cleared.</summary>
        public bool ErrorCleared => diskErrorCleared;

        /// <summary>Gets the error description of the Logical Disk.</summary>
        public string ErrorDescription => diskErrorDescription;

        /// <summary>Gets the error methodology used.</summary>
        public string ErrorMethodology => diskErrorMethodology;

        /// <summary>Gets the file system of the Logical Disk.</summary>
        public string FileSystem => diskFileSystem;

        /// <summary>Gets the free space of the Logical Disk.</summary>
        public ulong FreeSpace => diskFreeSpace;

        /// <summary>Gets the date and time the Logical Disk was installed.</summary>
        public DateTime InstallDate => diskInstallDate;

        /// <summary>Gets the last error code reported for the Logical Disk.</summary>
        public uint LastErrorCode => diskLastErrorCode;

        /// <summary>Gets the maximum length of a file name component.</summary>
        public uint MaximumComponentLength => diskMaximumComponentLength;

        /// <summary>Gets the media type of the Logical Disk.</summary>
        public uint MediaType => diskMediaType;

        /// <summary>Gets the name of the Logical Disk.</summary>
        public string Name => diskName;

        /// <summary>Gets the number of blocks in the Logical Disk.</summary>
        public ulong NumberOfBlocks => diskNumberOfBlocks;

        /// <summary>Gets the plug and play device id of the Logical Disk.</summary>
        public string PNPDeviceID => diskPNPDeviceID;

        /// <summary>Gets a value indicating whether the Logical Disk is power managed.</summary>
        public bool PowerManagementSupported => diskPowerManagementSupported;

        /// <summary>Gets the network path name of the Logical Disk.</summary>
        public string ProviderName => diskProviderName;

        /// <summary>Gets the purpose of the Logical Disk.</summary>
        public string Purpose => diskPurpose;

        /// <summary>Gets a value indicating whether quotas are disabled.</summary>
        public bool QuotasDisabled => diskQuotasDisabled;

        /// <summary>Gets a value indicating whether quotas are incomplete.</summary>
        public bool QuotasIncomplete => diskQuotasIncomplete;

        /// <summary>Gets a value indicating whether quotas are rebuilding.</summary>
        public bool QuotasRebuilding => diskQuotasRebuilding;

        /// <summary>Gets the size of the Logical Disk.</summary>
        public ulong Size => diskSize;

        /// <summary>Gets the status of the Logical Disk.</summary>
        public LogicalDiskStatus Status => diskStatus;

        /// <summary>Gets the status info of the Logical Disk.</summary>
        public LogicalDiskStatusInfo StatusInfo => diskStatusInfo;

        /// <summary>Gets a value indicating whether the Logical Disk supports disk quotas.</summary>
        public bool SupportsDiskQuotas => diskSupportsDiskQuotas;

        /// <summary>Gets a value indicating whether the Logical Disk supports file based compression.</summary>
        public bool SupportsFileBasedCompression => diskSupportsFileBasedCompression;

        /// <summary>Gets the system creation class name.</summary>
        public string SystemCreationClassName => diskSystemCreationClassName;

        /// <summary>Gets the system name.</summary>
        public string SystemName => diskSystemName;

        /// <summary>Gets a value indicating whether the volume is dirty.</summary>
        public bool VolumeDirty => diskVolumeDirty;

        /// <summary>Gets the volume name.</summary>
        public string VolumeName => diskVolumeName;

        /// <summary>Gets the volume serial number.</summary>
        public string VolumeSerialNumber => diskVolumeSerialNumber;

        /// <summary>Loads a Logical Disk's properties.</summary>
        private void LoadProperties(ManagementObject baseLogicalDisk)
        {
            // Unrecognised property names fall through the switch and are ignored.
            foreach (PropertyData propData in baseLogicalDisk.Properties)
            {
                // A failed conversion affects only the current property; the loop continues with
                // the next.
                try
                {
                    switch (propData.Name)
                    {
                        case "Access":
                            diskAccess = MassStorageUtilities.ParseEnum<LogicalDiskAccess>(
                                propData.Value,
                                LogicalDiskAccess.Unknown);
                            break;
                        case "Availability":
                            diskAvailability = MassStorageUtilities.ParseEnum<LogicalDiskAvailability>(
                                propData.Value,
                                LogicalDiskAvailability.Unknown);
                            break;
                        case "BlockSize":
                            diskBlockSize = Convert.ToUInt64(propData.Value);
                            break;
                        case "Caption":
                            diskCaption = Convert.ToString(propData.Value);
                            break;
                        case "Compressed":
                            diskCompressed = Convert.ToBoolean(propData.Value);
                            break;
                        case "ConfigManagerErrorCode":
                            diskConfigManagerErrorCode = Convert.ToUInt32(propData.Value);
                            break;
                        case "ConfigManagerUserConfig":
                            diskConfigManagerUserConfig = Convert.ToBoolean(propData.Value);
                            break;
                        case "CreationClassName":
                            diskCreationClassName = Convert.ToString(propData.Value);
                            break;
                        case "Description":
                            diskDescription = Convert.ToString(propData.Value);
                            break;
                        case "DeviceID":
                            diskDeviceID = Convert.ToString(propData.Value);
                            break;
                        case "DriveType":
                            // Unmapped drive-type codes become Unknown rather than an undefined
                            // enum value.
                            diskDriveType = MassStorageUtilities.ParseEnum<LogicalDiskDriveType>(
                                propData.Value,
                                LogicalDiskDriveType.Unknown);
                            break;
                        case "ErrorCleared":
                            diskErrorCleared = Convert.ToBoolean(propData.Value);
                            break;
                        case "ErrorDescription":
                            diskErrorDescription = Convert.ToString(propData.Value);
                            break;
                        case "ErrorMethodology":
                            diskErrorMethodology = Convert.ToString(propData.Value);
                            break;
                        case "FileSystem":
                            diskFileSystem = Convert.ToString(propData.Value);
                            break;
                        case "FreeSpace":
                            // FreeSpace may be null for drives with no media, which Convert turns
                            // into 0.
                            diskFreeSpace = Convert.ToUInt64(propData.Value);
                            break;
                        case "InstallDate":
                            // WMI gives the date in DMTF datetime form; unparseable strings
                            // throw and leave the default DateTime.MinValue.
                            diskInstallDate = ManagementDateTimeConverter.ToDateTime(Convert.ToString(propData.Value));
                            break;
                        case "LastErrorCode":
                            diskLastErrorCode = Convert.ToUInt32(propData.Value);
                            break;
                        case "MaximumComponentLength":
                            diskMaximumComponentLength = Convert.ToUInt32(propData.Value);
                            break;
                        case "MediaType":
                            diskMediaType = Convert.ToUInt32(propData.Value);
                            break;
                        case "Name":
                            diskName = Convert.ToString(propData.Value);
                            break;
                        case "NumberOfBlocks":
                            diskNumberOfBlocks = Convert.ToUInt64(propData.Value);
                            break;
                        case "PNPDeviceID":
                            diskPNPDeviceID = Convert.ToString(propData.Value);
                            break;
                        case "PowerManagementSupported":
                            diskPowerManagementSupported = Convert.ToBoolean(propData.Value);
                            break;
                        case "ProviderName":
                            diskProviderName = Convert.ToString(propData.Value);
                            break;
                        case "Purpose":
                            diskPurpose = Convert.ToString(propData.Value);
                            break;
                        case "QuotasDisabled":
                            diskQuotasDisabled = Convert.ToBoolean(propData.Value);
                            break;
                        case "QuotasIncomplete":
                            diskQuotasIncomplete = Convert.ToBoolean(propData.Value);
                            break;
                        case "QuotasRebuilding":
                            diskQuotasRebuilding = Convert.ToBoolean(propData.Value);
                            break;
                        case "Size":
                            diskSize = Convert.ToUInt64(propData.Value);
                            break;
                        case "Status":
                            diskStatus = MassStorageUtilities.ParseEnum<LogicalDiskStatus>(
                                propData.Value,
                                LogicalDiskStatus.Unknown);
                            break;
                        case "StatusInfo":
                            diskStatusInfo = MassStorageUtilities.ParseEnum<LogicalDiskStatusInfo>(
                                propData.Value,
                                LogicalDiskStatusInfo.Unknown);
                            break;
                        case "SupportsDiskQuotas":
                            diskSupportsDiskQuotas = Convert.ToBoolean(propData.Value);
                            break;
                        case "SupportsFileBasedCompression":
                            diskSupportsFileBasedCompression = Convert.ToBoolean(propData.Value);
                            break;
                        case "SystemCreationClassName":
                            diskSystemCreationClassName = Convert.ToString(propData.Value);
                            break;
                        case "SystemName":
                            diskSystemName = Convert.ToString(propData.Value);
                            break;
                        case "VolumeDirty":
                            diskVolumeDirty = Convert.ToBoolean(propData.Value);
                            break;
                        case "VolumeName":
                            diskVolumeName = Convert.ToString(propData.Value);
                            break;
                        case "VolumeSerialNumber":
                            diskVolumeSerialNumber = Convert.ToString(propData.Value);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // The formatted message is discarded, so failures are silent.
                    _ = $"{GetType()} - Exception occurred while setting the {propData.Name} property. {ex.Message}";
                }
            }
        }
    }
}
