using System;
using System.Collections.Generic;
using System.Management;

namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
    /// <summary>
    /// Holds a snapshot of one Win32_DiskDrive instance, with its related partitions and their
    /// drive letters. All values are read once in the constructor and never refreshed.
    /// </summary>
    public class DiskDrive
    {
        #region Private Properties
        private bool driveConfigManagerUserConfig;
        private bool driveErrorCleared;
        private bool driveMediaLoaded;
        private bool driveNeedsCleaning;
        private bool drivePowerManagementSupported;
        private DateTime driveInstallDate;
        private uint driveBytesPerSector;
        private ulong driveDefaultBlockSize;
        private uint driveLastErrorCode;
        private ulong driveMaxBlockSize;
        private ulong driveMaxMediaSize;
        private ulong driveMinBlockSize;
        private uint driveNumberOfMediaSupported;
        private uint driveSCSIBus;
        private ushort driveSCSILogicalUnit;
        private ushort driveSCSIPort;
        private ushort driveSCSITargetId;
        private uint driveSectorsPerTrack;
        private uint driveSignature;
        private ulong driveSize;
        private ulong driveTotalCylinders;
        private uint driveTotalHeads;
        private ulong driveTotalSectors;
        private ulong driveTotalTracks;
        private uint driveTracksPerCylinder;
        private DiskDriveCompressionMethod driveCompressionMethod;
        private DiskDriveInterfaceType driveInterfaceType;
        private List<DiskPartition> diskPartitions;
        private List<string> driveLetters;
        private string driveCaption = string.Empty;
        private string driveCreationClassName = string.Empty;
        private string driveDescription = string.Empty;
        private string driveDeviceID = string.Empty;
        private string driveErrorDescription = string.Empty;
        private string driveErrorMethodology = string.Empty;
        private string driveFirmwareRevision = string.Empty;
        private string driveManufacturer = string.Empty;
        private string driveModel = string.Empty;
        private string driveName = string.Empty;
        private string drivePNPDeviceID = string.Empty;
        private string driveSerialNumber = string.Empty;
        private string driveSystemCreationClassName = string.Empty;
        private string driveSystemName = string.Empty;
        /// <summary>
        /// The index starts at 255, so it can be told apart from a real drive index when the Index
        /// property is missing or fails to convert.
        /// </summary>
        private uint driveIndex = 255;
        /// <summary>
        /// Enum fields start at Unknown so that a missing or unparsable value still gives a defined
        /// state.
        /// </summary>
        private DiskDriveAvailability driveAvailability = DiskDriveAvailability.Unknown;
        private DiskDriveMediaType driveMediaType = DiskDriveMediaType.Unknown;
        private DiskDriveStatus driveStatus = DiskDriveStatus.Unknown;
        private DiskDriveStatusInfo driveStatusInfo = DiskDriveStatusInfo.Unknown;
        #endregion

        #region Public Constructors
        public DiskDrive(ManagementObject baseDiskDrive)
        {
            // Properties are loaded before partitions. Each step reads the management object on
            // its own, so the order doesn't affect the values.
            this.LoadProperties(baseDiskDrive);
            this.LoadPartitions(baseDiskDrive);
        }
        #endregion

        #region Private Methods
        private void LoadProperties(ManagementObject baseDiskDrive)
        {
            // Each property is converted in its own try block. A failed conversion, such as text
            // in a numeric property, leaves only that field at its default and loading goes
            // on with the rest.
            foreach (PropertyData property in baseDiskDrive.Properties)
            {
                try
                {
                    switch (property.Name)
                    {
                        case "Availability":
                            // ParseEnum takes a fallback value, and Unknown is returned when the
                            // raw value doesn't match.
                            driveAvailability = MassStorageUtilities.ParseEnum<DiskDriveAvailability>(property.Value, DiskDriveAvailability.Unknown);
                            break;
                        case "BytesPerSector":
                            driveBytesPerSector = Convert.ToUInt32(property.Value);
                            break;
                        case "Caption":
                            driveCaption = Convert.ToString(property.Value);
                            break;
                        case "CompressionMethod":
                            driveCompressionMethod = MassStorageUtilities.ParseEnum<DiskDriveCompressionMethod>(property.Value, DiskDriveCompressionMethod.Unknown);
                            break;
                        case "ConfigManagerUserConfig":
                            driveConfigManagerUserConfig = Convert.ToBoolean(property.Value);
                            break;
                        case "CreationClassName":
                            driveCreationClassName = Convert.ToString(property.Value);
                            break;
                        case "DefaultBlockSize":
                            driveDefaultBlockSize = Convert.ToUInt64(property.Value);
                            break;
                        case "Description":
                            driveDescription = Convert.ToString(property.Value);
                            break;
                        case "DeviceID":
                            driveDeviceID = Convert.ToString(property.Value);
                            break;
                        case "ErrorCleared":
                            driveErrorCleared = Convert.ToBoolean(property.Value);
                            break;
                        case "ErrorDescription":
                            driveErrorDescription = Convert.ToString(property.Value);
                            break;
                        case "ErrorMethodology":
                            driveErrorMethodology = Convert.ToString(property.Value);
                            break;
                        case "FirmwareRevision":
                            driveFirmwareRevision = Convert.ToString(property.Value);
                            break;
                        case "Index":
                            driveIndex = Convert.ToUInt32(property.Value);
                            break;
                        case "InstallDate":
                            // InstallDate comes from WMI in DMTF datetime form.
                            driveInstallDate = ManagementDateTimeConverter.ToDateTime(Convert.ToString(property.Value));
                            break;
                        case "InterfaceType":
                            // The string "1394" can't be an enum member name, so it is mapped by
                            // hand before the generic parse. If Value is null, Equals throws and
                            // is caught below, which leaves the field at its default.
                            driveInterfaceType = property.Value.Equals("1394")
                                ? DiskDriveInterfaceType.ThirteenNinetyFour
                                : MassStorageUtilities.ParseEnum<DiskDriveInterfaceType>(property.Value, DiskDriveInterfaceType.Unknown);
                            break;
                        case "LastErrorCode":
                            driveLastErrorCode = Convert.ToUInt32(property.Value);
                            break;
                        case "Manufacturer":
                            driveManufacturer = Convert.ToString(property.Value);
                            break;
                        case "MaxBlockSize":
                            driveMaxBlockSize = Convert.ToUInt64(property.Value);
                            break;
                        case "MaxMediaSize":
                            driveMaxMediaSize = Convert.ToUInt64(property.Value);
                            break;
                        case "MediaLoaded":
                            driveMediaLoaded = Convert.ToBoolean(property.Value);
                            break;
                        case "MediaType":
                            // Media type has its own parser instead of going through the generic
                            // ParseEnum call.
                            driveMediaType = MassStorageUtilities.ParseDriveMediaType(property.Value);
                            break;
                        case "MinBlockSize":
                            driveMinBlockSize = Convert.ToUInt64(property.Value);
                            break;
                        case "Model":
                            driveModel = Convert.ToString(property.Value);
                            break;
                        case "Name":
                            driveName = Convert.ToString(property.Value);
                            break;
                        case "NeedsCleaning":
                            driveNeedsCleaning = Convert.ToBoolean(property.Value);
                            break;
                        case "NumberOfMediaSupported":
                            driveNumberOfMediaSupported = Convert.ToUInt32(property.Value);
                            break;
                        case "PNPDeviceID":
                            drivePNPDeviceID = Convert.ToString(property.Value);
                            break;
                        case "PowerManagementSupported":
                            drivePowerManagementSupported = Convert.ToBoolean(property.Value);
                            break;
                        case "SCSIBus":
                            driveSCSIBus = Convert.ToUInt32(property.Value);
                            break;
                        case "SCSILogicalUnit":
                            driveSCSILogicalUnit = Convert.ToUInt16(property.Value);
                            break;
                        case "SCSIPort":
                            driveSCSIPort = Convert.ToUInt16(property.Value);
                            break;
                        case "SCSITargetId":
                            driveSCSITargetId = Convert.ToUInt16(property.Value);
                            break;
                        case "SectorsPerTrack":
                            driveSectorsPerTrack = Convert.ToUInt32(property.Value);
                            break;
                        case "SerialNumber":
                            driveSerialNumber = Convert.ToString(property.Value);
                            break;
                        case "Signature":
                            driveSignature = Convert.ToUInt32(property.Value);
                            break;
                        case "Size":
                            driveSize = Convert.ToUInt64(property.Value);
                            break;
                        case "Status":
                            driveStatus = MassStorageUtilities.ParseEnum<DiskDriveStatus>(property.Value, DiskDriveStatus.Unknown);
                            break;
                        case "StatusInfo":
                            driveStatusInfo = MassStorageUtilities.ParseEnum<DiskDriveStatusInfo>(property.Value, DiskDriveStatusInfo.Unknown);
                            break;
                        case "SystemCreationClassName":
                            driveSystemCreationClassName = Convert.ToString(property.Value);
                            break;
                        case "SystemName":
                            driveSystemName = Convert.ToString(property.Value);
                            break;
                        case "TotalCylinders":
                            driveTotalCylinders = Convert.ToUInt64(property.Value);
                            break;
                        case "TotalHeads":
                            driveTotalHeads = Convert.ToUInt32(property.Value);
                            break;
                        case "TotalSectors":
                            driveTotalSectors = Convert.ToUInt64(property.Value);
                            break;
                        case "TotalTracks":
                            driveTotalTracks = Convert.ToUInt64(property.Value);
                            break;
                        case "TracksPerCylinder":
                            driveTracksPerCylinder = Convert.ToUInt32(property.Value);
                            break;
                    }
                }
                catch (Exception e)
                {
                    // The message is built but not used, so conversion failures don't surface to
                    // the caller.
                    var exceptionMessage = String.Format(
                        "{0} - Exception occurred while setting the {1} property. {2}",
                        this.GetType(),
                        property.Name,
                        e.Message
                    );
                }
            }
        }

        private void LoadPartitions(ManagementObject baseDiskDrive)
        {
            // Both lists are created before the loop starts. A drive with no partitions then gives
            // empty lists, not null.
            diskPartitions = new List<DiskPartition>();
            driveLetters = new List<string>();

            // Each partition is found through its association with this Win32_DiskDrive instance.
            // That takes another WMI query for every drive that is built.
            foreach (ManagementObject diskPartition in baseDiskDrive.GetRelated("Win32_DiskPartition"))
            {
                DiskPartition partition = new DiskPartition(diskPartition);
                diskPartitions.Add(partition);

                if (partition.DriveLetters.Count > 0)
                {
                    // Letters keep the order of the partitions and then the order within each
                    // partition. Duplicates aren't removed.
                    driveLetters.AddRange(partition.DriveLetters);
                }
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the drive(s) associated with this physical drive
        /// </summary>
        public string DriveLetters
        {
            get
            {
                if (this.driveLetters.Count > 0)
                {
                    // Letters are joined with a comma and a space, for example "C:, D:". A drive
                    // with no letters gives an empty string.
                    return string.Join(", ", this.driveLetters.ToArray());
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// This property defines how this device is being used.
        /// </summary>
        public DiskDriveAvailability Availability
        {
            get { return this.driveAvailability; }
        }

        /// <summary>
        /// Number of bytes in each sector for the physical disk drive.
        /// </summary>
        public uint BytesPerSector
        {
            get { return this.driveBytesPerSector; }
        }

        /// <summary>
        /// List of integer values defining currently enabled capabilities
        /// </summary>
        public UInt16[] Capabilities
        {
            // These array and code properties always return null or 0. They are not loaded from
            // the WMI object.
            get { return null; }
        }

        /// <summary>
        /// Capabilities of the physical device
        /// </summary>
        public string[] CapabilityDescriptions
        {
            get { return null; }
        }

        /// <summary>
        /// Short description of the object - a one-line string
        /// </summary>
        public string Caption
        {
            get { return this.driveCaption; }
        }

        /// <summary>
        /// Compression method used on SCSI tapes.
        /// </summary>
        public DiskDriveCompressionMethod CompressionMethod
        {
            get { return this.driveCompressionMethod; }
        }

        /// <summary>
        /// Win32 Configuration Manager error code
        /// </summary>
        public uint ConfigManagerErrorCode
        {
            get { return 0; }
        }

        /// <summary>
        /// Device is using an end user configuration?
        /// </summary>
        public bool ConfigManagerUserConfig
        {
            get { return this.driveConfigManagerUserConfig; }
        }

        /// <summary>
        /// Name of the first concrete class to appear in the inheritance chain used in the creation of the instance
        /// </summary>
        public string CreationClassName
        {
            get { return this.driveCreationClassName; }
        }

        /// <summary>
        /// Size, in bytes, of the block that the formatted media uses.
        /// </summary>
        public ulong DefaultBlockSize
        {
            get { return this.driveDefaultBlockSize; }
        }

        /// <summary>
        /// Description of the object
        /// </summary>
        public string Description
        {
            get { return this.driveDescription; }
        }

        /// <summary>
        /// Unique identifier of the disk drive with other devices on the system.
        /// </summary>
        public string DeviceID
        {
            get { return this.driveDeviceID; }
        }

        /// <summary>
        /// Last error reported by the device has been cleared.
        /// </summary>
        public bool ErrorCleared
        {
            get { return this.driveErrorCleared; }
        }

        /// <summary>
        /// Description of the last error reported by the device.
        /// </summary>
        public string ErrorDescription
        {
            get { return this.driveErrorDescription; }
        }

        /// <summary>
        /// Freeform string describing the algorithm or methodology used to detect an error
        /// </summary>
        public string ErrorMethodology
        {
            get { return this.driveErrorMethodology; }
        }

        /// <summary>
        /// Revision for the disk drive firmware.
        /// </summary>
        public string FirmwareRevision
        {
            get { return this.driveFirmwareRevision; }
        }

        /// <summary>
        /// Physical drive number for the disk drive.
        /// </summary>
        public uint Index
        {
            get { return this.driveIndex; }
        }

        /// <summary>
        /// Date and time the drive was installed, if reported.
        /// </summary>
        public DateTime InstallDate
        {
            get { return this.driveInstallDate; }
        }

        /// <summary>
        /// Interface type of the physical disk drive.
        /// </summary>
        public DiskDriveInterfaceType InterfaceType
        {
            get { return this.driveInterfaceType; }
        }

        /// <summary>
        /// Last error code reported by the logical device
        /// </summary>
        public uint LastErrorCode
        {
            get { return this.driveLastErrorCode; }
        }

        /// <summary>
        /// Name of the disk drive manufacturer.
        /// </summary>
        public string Manufacturer
        {
            get { return this.driveManufacturer; }
        }

        /// <summary>
        /// Maximum block size, in bytes, for media accessed by the device
        /// </summary>
        public ulong MaxBlockSize
        {
            get { return this.driveMaxBlockSize; }
        }

        /// <summary>
        /// Maximum size, in bytes, of media supported.
        /// </summary>
        public ulong MaxMediaSize
        {
            get { return this.driveMaxMediaSize; }
        }

        /// <summary>
        /// If True, the media is loaded and the device is ready for access.
        /// </summary>
        public bool MediaLoaded
        {
            get { return this.driveMediaLoaded; }
        }

        /// <summary>
        /// Type of media being used in the drive.
        /// </summary>
        public DiskDriveMediaType MediaType
        {
            get { return this.driveMediaType; }
        }

        /// <summary>
        /// Minimum block size, in bytes, for media accessed by the device.
        /// </summary>
        public ulong MinBlockSize
        {
            get { return this.driveMinBlockSize; }
        }

        /// <summary>
        /// Manufacturer's model number for the Disk drive.
        /// </summary>
        public string Model
        {
            get { return this.driveModel; }
        }

        /// <summary>
        /// Label by which the object is known.
        /// </summary>
        public string Name
        {
            get { return this.driveName; }
        }

        /// <summary>
        /// Device cleaning is needed.
        /// </summary>
        public bool NeedsCleaning
        {
            get { return this.driveNeedsCleaning; }
        }

        /// <summary>
        /// Number of variable-size media types currently supported by the device
        /// </summary>
        public uint NumberOfMediaSupported
        {
            get { return this.driveNumberOfMediaSupported; }
        }

        /// <summary>
        /// Available disk drive partitions.
        /// </summary>
        public List<DiskPartition> Partitions
        {
            get { return this.diskPartitions; }
        }

        /// <summary>
        /// Windows Plug and Play device identifier of the logical device
        /// </summary>
        public string PNPDeviceID
        {
            get { return this.drivePNPDeviceID; }
        }

        /// <summary>
        /// Power-management capabilities
        /// </summary>
        public UInt16[] PowerManagementCapabilities
        {
            get { return null; }
        }

        /// <summary>
        /// Can turn off disk drive during inactivity.
        /// </summary>
        public bool PowerManagementSupported
        {
            get { return this.drivePowerManagementSupported; }
        }

        /// <summary>
        /// SCSI bus number of the physical disk drive.
        /// </summary>
        public uint SCSIBus
        {
            get { return this.driveSCSIBus; }
        }

        /// <summary>
        /// SCSI logical unit number (LUN) of the physical disk drive.
        /// </summary>
        public ushort SCSILogicalUnit
        {
            get { return this.driveSCSILogicalUnit; }
        }

        /// <summary>
        /// SCSI port number of the disk drive controller.
        /// </summary>
        public ushort SCSIPort
        {
            get { return this.driveSCSIPort; }
        }

        /// <summary>
        /// SCSI identification number of the physical disk drive.
        /// </summary>
        public ushort SCSITargetId
        {
            get { return this.driveSCSITargetId; }
        }

        /// <summary>
        /// Number of sectors in each track for the physical disk drive.
        /// </summary>
        public uint SectorsPerTrack
        {
            get { return this.driveSectorsPerTrack; }
        }

        /// <summary>
        /// Disk drive's serial number
        /// An empty string will be returned on any serial number error.
        /// </summary>
        public string SerialNumber
        {
            get { return this.driveSerialNumber; }
        }

        /// <summary>
        /// Disk identification signature.
        /// </summary>
        public uint Signature
        {
            get { return this.driveSignature; }
        }

        /// <summary>
        /// Total size of a physical disk drive in bytes (if disk is partitioned, this value does not include the unformatted partition space).
        /// </summary>
        public ulong Size
        {
            get { return this.driveSize; }
        }

        /// <summary>
        /// Current status of the object. Various operational and non-operational statuses can be defined.
        /// </summary>
        public DiskDriveStatus Status
        {
            get { return this.driveStatus; }
        }

        /// <summary>
        /// State of the logical device.
        /// </summary>
        public DiskDriveStatusInfo StatusInfo
        {
            get { return this.driveStatusInfo; }
        }

        /// <summary>
        /// Name of the first concrete class to appear in the inheritance chain used in the creation of an instance
        /// </summary>
        public string SystemCreationClassName
        {
            get { return this.driveSystemCreationClassName; }
        }

        /// <summary>
        /// Name of the system on which this object resides
        /// </summary>
        public string SystemName
        {
            get { return this.driveSystemName; }
        }

        /// <summary>
        /// Total number of cylinders on the physical disk drive.
        /// </summary>
        public ulong TotalCylinders
        {
            get { return this.driveTotalCylinders; }
        }

        /// <summary>
        /// Total number of heads on the disk drive.
        /// </summary>
        public uint TotalHeads
        {
            get { return this.driveTotalHeads; }
        }

        /// <summary>
        /// Total number of sectors on the physical disk drive.
        /// </summary>
        public ulong TotalSectors
        {
            get { return this.driveTotalSectors; }
        }

        /// <summary>
        /// Total number of tracks on the physical disk drive.
        /// </summary>
        public ulong TotalTracks
        {
            get { return this.driveTotalTracks; }
        }

        /// <summary>
        /// Number of tracks in each cylinder on the physical disk drive.
        /// </summary>
        public uint TracksPerCylinder
        {
            get { return this.driveTracksPerCylinder; }
        }
        #endregion
    }
}
