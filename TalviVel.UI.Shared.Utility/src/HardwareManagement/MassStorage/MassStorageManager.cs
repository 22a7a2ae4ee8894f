using System.Collections.Generic;
using System.Management;

namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
    /// <summary>Represents access to different Mass Storage Drive Types.</summary>
    public class MassStorageManager
    {
        /// <summary>
        /// Null means not yet loaded; once filled the list is cached for the life of this manager.
        /// </summary>
        private List<DiskDrive> diskDrives;

        /// <summary>Gets a strongly typed list of disk drives.</summary>
        /// <param name="driveTypes">The <see cref="DiskDriveMediaType"/> drive type requested.</param>
        public List<DiskDrive> GetDiskDrives(DiskDriveMediaType driveTypes)
        {
            // Drives are queried only on the first call; later calls reuse the cached list and do
            // not see drives attached since.
            if (diskDrives == null)
            {
                LoadDiskDrives();
            }

            // Only a request containing every flag returns the cached list itself, so callers
            // altering it change the cache.
            if ((DiskDriveMediaType.All & driveTypes) == DiskDriveMediaType.All)
            {
                return diskDrives;
            }

            var list = new List<DiskDrive>();
            foreach (var diskDrive in diskDrives)
            {
                // A drive matches when all of its media flags are in the request; e.g. request 3
                // (Fixed|External) keeps a drive of 2 and drops one of 4.
                if ((diskDrive.MediaType & driveTypes) == diskDrive.MediaType)
                {
                    list.Add(diskDrive);
                }
            }

            return list;
        }

        /// <summary>Loads the host systems disk drives.</summary>
        private void LoadDiskDrives()
        {
            // The list is assigned only after the query, so a failed query leaves it null and the
            // next call will retry.
            var drives = new List<DiskDrive>();
            ManagementObjectSearcher diskDriveSearcher =
                new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");
            ManagementObjectCollection collectionDiskDrive = diskDriveSearcher.Get();
            foreach (ManagementObject diskDrive in collectionDiskDrive)
            {
                drives.Add(new DiskDrive(diskDrive));
            }

            diskDrives = drives;
        }
    }
}
