using System;
using System.Collections.Generic;
using System.Management;

namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
    /// <summary>Provides access to Hard Disk Partition information on a computer.</summary>
    public class DiskPartition
    {
        /// <summary>
        /// Value fields start at the type default (false, zero, DateTime.MinValue) and keep it when
        /// WMI omits the property or its conversion fails.
        /// </summary>
        private bool partitionBootable;
        private bool partitionBootPartition;
        private bool partitionConfigManagerUserConfig;
        private bool partitionErrorCleared;
        private bool partitionPowerManagementSupported;
        private bool partitionPrimaryPartition;
        private bool partitionRewritePartition;
        private DateTime partitionInstallDate;
        private ulong partitionBlockSize;
        private uint partitionConfigManagerErrorCode;
        private uint partitionDiskIndex;
        private uint partitionHiddenSectors;
        private uint partitionIndex;
        private uint partitionLastErrorCode;
        private ulong partitionNumberOfBlocks;
        private ulong partitionSize;
        private ulong partitionStartingOffset;
        /// <summary>
        /// Strings start empty rather than null, and Convert.ToString gives an empty string for a
        /// WMI property present with no value.
        /// </summary>
        private string partitionCaption = string.Empty;
        private string partitionCreationClassName = string.Empty;
        private string partitionDescription = string.Empty;
        private string partitionDeviceID = string.Empty;
        private string partitionErrorDescription = string.Empty;
        private string partitionErrorMethodology = string.Empty;
        private string partitionName = string.Empty;
        private string partitionPNPDeviceID = string.Empty;
        private string partitionPurpose = string.Empty;
        private string partitionSystemCreationClassName = string.Empty;
        private string partitionSystemName = string.Empty;
        private DiskPartitionAccess partitionAccess;
        /// <summary>
        /// Enum fields with an explicit Unknown start there; partitionAccess has no initializer, so
        /// it stays at its zero value until "Access" is read.
        /// </summary>
        private DiskPartitionAvailability partitionAvailability = DiskPartitionAvailability.Unknown;
        private DiskPartitionStatus partitionStatus = DiskPartitionStatus.Unknown;
        private DiskPartitionStatusInfo partitionStatusInfo = DiskPartitionStatusInfo.Unknown;
        private DiskPartitionType partitionType = DiskPartitionType.Unknown;
        /// <summary>
        /// Both lists stay null until LoadLogicalDisks runs and are then replaced, never appended
        /// to across calls.
        /// </summary>
        private List<LogicalDisk> logicalDisks;
        private List<string> driveLetters;

        /// <summary>Creates an instance of a DiskPartition.</summary>
        /// <param name="baseDiskPartition">A DiskPartition <see cref="ManagementObject"/> to a setup partition.</param>
        public DiskPartition(ManagementObject baseDiskPartition)
        {
            // Properties are read before the related logical disks are queried, so a partition
            // whose logical-disk query fails still has its own fields set before the exception
            // leaves the constructor.
            LoadProperties(baseDiskPartition);
            // This issues a second WMI query per partition, so building many partitions costs one
            // association query each.
            LoadLogicalDisks(baseDiskPartition);
        }

        ///<summary>Gets the drive letters associated with the partition.</summary>
        public List<string> DriveLetters => driveLetters;

        /// <summary>Gets the access to the Disk Partition.</summary>
        public DiskPartitionAccess Access => partitionAccess;

        /// <summary>Gets the availability of the Disk Partition.</summary>
        public DiskPartitionAvailability Availability => partitionAvailability;

        /// <summary>Gets the length of a block that the Disk Parition uses.</summary>
        public ulong BlockSize => partitionBlockSize;

        /// <summary>Gets a vvalue indicating wheter the Disk Partition is contains the bootable OS.</summary>
        public bool Bootable => partitionBootable;

        /// <summary>Gets a value indicating whether or not the partition is the BootDisk.</summary>
        public bool BootPartition => partitionBootPartition;

        /// <summary>Gets the caption value of the partition.</summary>
        public string Caption => partitionCaption;

        /// <summary>Gets the configured error code for the partition.</summary>
        public uint ConfigManagerErrorCode => partitionConfigManagerErrorCode;

        /// <summary>
        /// Gets a value indicating whether or not the partition is configured with user
        /// configured options.
        /// </summary>
        public bool ConfigManagerUserConfig => partitionConfigManagerUserConfig;

        /// <summary>Gets the creation class name of the partition.</summary>
        public string CreationClassName => partitionCreationClassName;

        /// <summary>
        /// Gets a value indicating wheter or not the Disk Partition has had the error on the disk cleared.
        /// </summary>
        public bool ErrorCleared => partitionErrorCleared;

        /// <summary>Gets the error description of the Disk Partition.</summary>
        public string ErrorDescription => partitionErrorDescription;

        /// <summary>Gets the error methodology used.</summary>
        public string ErrorMethodology => partitionErrorMethodology;

        /// <summary>Gets the date and time the Disk Partition was installed.</summary>
        public DateTime InstallDate => partitionInstallDate;

        /// <summary>Gets the name used to identify a DiskPartition object.</summary>
        public string Name => partitionName;

        /// <summary>Gets the hidden sectors for the Partition.</summary>
        public uint HiddenSectors => partitionHiddenSectors;

        /// <summary>Gets the index of a Disk Partition.</summary>
        public uint Index => partitionIndex;

        /// <summary>Gets the last error code reported from the drive.</summary>
        public uint LastErrorCode => partitionLastErrorCode;

        /// <summary>Gets the number of blocks in the Disk Partition.</summary>
        public ulong NumberOfBlocks => partitionNumberOfBlocks;

        /// <summary>Gets the uniquie id assigned to the Plug and Play Device.</summary>
        public string PNPDeviceID => partitionPNPDeviceID;

        /// <summary>Gets a value indicating wheter or not the Disk Partition is Power Managed.</summary>
        public bool PowerManagementSupported => partitionPowerManagementSupported;

        /// <summary>Gets a value indicating whether or not the partition is the PrimaryPartition.</summary>
        public bool PrimaryPartition => partitionPrimaryPartition;

        /// <summary>Gets the free description of what the Disk Partition is used for.</summary>
        public string Purpose => partitionPurpose;

        /// <summary>
        /// Gets a value indicating whether or not the partition is RewritePartition
        /// which means a new partition table is to be written to the disk.
        /// </summary>
        public bool RewritePartition => partitionRewritePartition;

        /// <summary>Gets the size of the Disk Partition.</summary>
        public ulong Size => partitionSize;

        /// <summary>Gets the starting offset of the Disk Partition.</summary>
        public ulong StartingOffset => partitionStartingOffset;

        /// <summary>Gets the status of the Disk Partition.</summary>
        public DiskPartitionStatus Status => partitionStatus;

        /// <summary>Gets the status info of the Disk Parition.</summary>
        public DiskPartitionStatusInfo StatusInfo => partitionStatusInfo;

        /// <summary>Gets the system creation class name.</summary>
        public string SystemCreationClassName => partitionSystemCreationClassName;

        /// <summary>Gets the name of the partition on the computer system.</summary>
        public string SystemName => partitionSystemName;

        /// <summary>Gets the type of paritition.</summary>
        public DiskPartitionType Type => partitionType;

        /// <summary>Gets the description of the Partition.</summary>
        public string Description => partitionDescription;

        /// <summary>Gets the uniquie id of the partition.</summary>
        public string DeviceID => partitionDeviceID;

        /// <summary>Gets the disk index that the Parition is on.</summary>
        public uint DiskIndex => partitionDiskIndex;

        /// <summary>Gets the paritition's logical disks.</summary>
        public List<LogicalDisk> LogicalDisks => logicalDisks;

        /// <summary>Loads a Disk Partition's properties.</summary>
        private void LoadProperties(ManagementObject baseDiskPartition)
        {
            // Every property is visited once; names without a case are ignored, so new WMI
            // properties need a new case to be kept.
            foreach (PropertyData propData in baseDiskPartition.Properties)
            {
                // Each property is converted in its own try so one bad value leaves only that
                // field at its previous value and the rest still load.
                try
                {
                    // Matching is case-sensitive and must use the exact WMI property names.
                    switch (propData.Name)
                    {
                        case "Access":
                            // Undefined or null codes fall back to Unknown instead of throwing,
                            // unlike the Convert calls below.
                            partitionAccess = MassStorageUtilities.ParseEnum<DiskPartitionAccess>(
                                propData.Value,
                                DiskPartitionAccess.Unknown);
                            break;
                        case "Availability":
                            partitionAvailability = MassStorageUtilities.ParseEnum<DiskPartitionAvailability>(
                                propData.Value,
                                DiskPartitionAvailability.Unknown);
                            break;
                        case "BlockSize":
                            // Convert.ToUInt64 of a null value yields 0, so an absent size reads
                            // as zero rather than failing.
                            partitionBlockSize = Convert.ToUInt64(propData.Value);
                            break;
                        case "Bootable":
                            partitionBootable = Convert.ToBoolean(propData.Value);
                            break;
                        case "BootPartition":
                            partitionBootPartition = Convert.ToBoolean(propData.Value);
                            break;
                        case "Caption":
                            partitionCaption = Convert.ToString(propData.Value);
                            break;
                        case "ConfigManagerErrorCode":
                            partitionConfigManagerErrorCode = Convert.ToUInt32(propData.Value);
                            break;
                        case "ConfigManagerUserConfig":
                            partitionConfigManagerUserConfig = Convert.ToBoolean(propData.Value);
                            break;
                        case "CreationClassName":
                            partitionCreationClassName = Convert.ToString(propData.Value);
                            break;
                        case "Description":
                            partitionDescription = Convert.ToString(propData.Value);
                            break;
                        case "DeviceID":
                            partitionDeviceID = Convert.ToString(propData.Value);
                            break;
                        case "DiskIndex":
                            partitionDiskIndex = Convert.ToUInt32(propData.Value);
                            break;
                        case "ErrorCleared":
                            partitionErrorCleared = Convert.ToBoolean(propData.Value);
                            break;
                        case "ErrorDescription":
                            partitionErrorDescription = Convert.ToString(propData.Value);
                            break;
                        case "ErrorMethodology":
                            partitionErrorMethodology = Convert.ToString(propData.Value);
                            break;
                        case "HiddenSectors":
                            partitionHiddenSectors = Convert.ToUInt32(propData.Value);
                            break;
                        case "Index":
                            partitionIndex = Convert.ToUInt32(propData.Value);
                            break;
                        case "InstallDate":
                            // WMI gives the date in DMTF datetime form.
                            partitionInstallDate = ManagementDateTimeConverter.ToDateTime(Convert.ToString(propData.Value));
                            break;
                        case "LastErrorCode":
                            partitionLastErrorCode = Convert.ToUInt32(propData.Value);
                            break;
                        case "Name":
                            partitionName = Convert.ToString(propData.Value);
                            break;
                        case "NumberOfBlocks":
                            partitionNumberOfBlocks = Convert.ToUInt64(propData.Value);
                            break;
                        case "PNPDeviceID":
                            partitionPNPDeviceID = Convert.ToString(propData.Value);
                            break;
                        case "PowerManagementSupported":
                            partitionPowerManagementSupported = Convert.ToBoolean(propData.Value);
                            break;
                        case "PrimaryPartition":
                            partitionPrimaryPartition = Convert.ToBoolean(propData.Value);
                            break;
                        case "Purpose":
                            partitionPurpose = Convert.ToString(propData.Value);
                            break;
                        case "RewritePartition":
                            partitionRewritePartition = Convert.ToBoolean(propData.Value);
                            break;
                        case "Size":
                            partitionSize = Convert.ToUInt64(propData.Value);
                            break;
                        case "StartingOffset":
                            partitionStartingOffset = Convert.ToUInt64(propData.Value);
                            break;
                        case "Status":
                            partitionStatus = MassStorageUtilities.ParseEnum<DiskPartitionStatus>(
                                propData.Value,
                                DiskPartitionStatus.Unknown);
                            break;
                        case "StatusInfo":
                            partitionStatusInfo = MassStorageUtilities.ParseEnum<DiskPartitionStatusInfo>(
                                propData.Value,
                                DiskPartitionStatusInfo.Unknown);
                            break;
                        case "SystemCreationClassName":
                            partitionSystemCreationClassName = Convert.ToString(propData.Value);
                            break;
                        case "SystemName":
                            partitionSystemName = Convert.ToString(propData.Value);
                            break;
                        case "Type":
                            partitionType = MassStorageUtilities.ParseEnum<DiskPartitionType>(
                                propData.Value,
                                DiskPartitionType.Unknown);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // The message is built and discarded; nothing is logged or rethrown, so
                    // conversion failures leave no trace.
                    _ = $"{GetType()} - Exception occurred while setting the {propData.Name} property. {ex.Message}";
                }
            }
        }

        /// <summary>Loads an instance of the Disk Partition associated logical disks.</summary>
        private void LoadLogicalDisks(ManagementObject baseDiskPartition)
        {
            // GetRelated follows the WMI association from this partition to its logical disks; the
            // result may be empty for partitions with no volume.
            var relatedLogicalDisk = baseDiskPartition.GetRelated("Win32_LogicalDisk");
            // Lists are created before the loop so callers always get non-null, possibly empty,
            // lists.
            logicalDisks = new List<LogicalDisk>();
            driveLetters = new List<string>();
            foreach (ManagementObject logicalDisk in relatedLogicalDisk)
            {
                var disk = new LogicalDisk(logicalDisk);
                logicalDisks.Add(disk);
                // Empty captions are skipped and duplicates dropped, so DriveLetters holds each
                // letter once even if several logical disks share a caption.
                if (!string.IsNullOrEmpty(disk.Caption) && !driveLetters.Contains(disk.Caption))
                {
                    driveLetters.Add(disk.Caption);
                }
            }
        }
    }
}
