/*
 * Exercises the shared utility layer against data the tests set up themselves. Disk tests fill the
 * static WmiRepository with drive, partition and logical disk objects joined by Relate, then read
 * them back through MassStorageManager and its parsing helpers; each starts with Clear so objects
 * from earlier tests don't leak in. Policy tests write account lines to a temporary file named by
 * the LSA_POLICY_FILE variable, which the helper must read in its constructor because the file is
 * deleted right after. The remaining tests cover the case-insensitive Mapper and the portal path
 * read from the local machine registry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Management;
using Microsoft.Win32;
using TalviVel.UI.Shared.Utility._3dPartyApps;
using TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage;
using TalviVel.UI.Shared.Utility.LocalSecurityAuthority;
using TalviVel.UI.Shared.Utility.Mapper;
using Xunit;

namespace TalviVel.Tests
{
    /// <summary>
    /// Tests of TalviVel.UI.Shared.Utility. They share the stand-in WMI repository, so they run in one class.
    /// </summary>
    public class UISharedUtilityTests
    {
        /// <summary>
        /// Turns the name and value pairs into the property dictionary the repository stores; a
        /// repeated name would make ToDictionary throw ArgumentException.
        /// </summary>
        private static ManagementObject Wmi(string className, params (string Name, object Value)[] properties)
        {
            return WmiRepository.Add(className, properties.ToDictionary(p => p.Name, p => p.Value));
        }

        /// <summary>
        /// Builds the smallest chain a drive needs to report a letter: one drive, one partition
        /// with index 0, and one logical disk whose caption holds the letter.
        /// </summary>
        private static ManagementObject DriveWithLetter(string model, string mediaType, string letter)
        {
            var drive = Wmi("Win32_DiskDrive", ("Model", model), ("MediaType", mediaType));
            var partition = Wmi("Win32_DiskPartition", ("Index", 0u));
            WmiRepository.Relate(drive, partition);
            WmiRepository.Relate(partition, Wmi("Win32_LogicalDisk", ("Caption", letter)));
            return drive;
        }

        [Fact]
        public void GetDiskDrives_ListsDrivesWithPartitionsLogicalDisksAndLetters()
        {
            WmiRepository.Clear();
            // Values use the CIM types WMI reports for these properties: uint for Index and
            // DriveType, and ushort for Availability, StatusInfo and Access.
            var drive = Wmi("Win32_DiskDrive", ("Model", "Disk A"), ("Index", 0u), ("MediaType", "Fixed hard disk media"),
                ("Availability", (ushort)3), ("StatusInfo", (ushort)3), ("InstallDate", "20261201093000.000000+060"));
            var boot = Wmi("Win32_DiskPartition", ("Index", 0u), ("Type", "NTFS"), ("Availability", (ushort)3), ("Access", (ushort)3),
                ("InstallDate", "20261201093000.000000+060"));
            var data = Wmi("Win32_DiskPartition", ("Index", 1u), ("Type", "GPT: Basic Data"));
            var c = Wmi("Win32_LogicalDisk", ("Caption", "C:"), ("DriveType", 3u), ("FileSystem", "NTFS"), ("Status", "OK"),
                ("InstallDate", "20261201093000.000000+060"));
            var d = Wmi("Win32_LogicalDisk", ("Caption", "D:"), ("DriveType", 3u), ("Access", (ushort)3));
            // GetDiskDrives follows these drive-to-partition and partition-to-logical-disk links;
            // the boot partition carries C: and the data partition D:.
            WmiRepository.Relate(drive, boot);
            WmiRepository.Relate(drive, data);
            WmiRepository.Relate(boot, c);
            WmiRepository.Relate(data, d);

            var drives = new MassStorageManager().GetDiskDrives(DiskDriveMediaType.All);

            var only = Assert.Single(drives);
            Assert.Equal("Disk A", only.Model);
            Assert.Equal(DiskDriveMediaType.FixedHardDrive, only.MediaType);
            Assert.Equal(DiskDriveAvailability.RunningOrFullPower, only.Availability);
            Assert.Equal(DiskDriveStatusInfo.Enabled, only.StatusInfo);
            // The CIM timestamps read 09:30 with an offset of +060 minutes, so the expected
            // universal time is 08:30.
            var installed = new DateTime(2026, 12, 1, 8, 30, 0);
            Assert.Equal(installed, only.InstallDate.ToUniversalTime());
            Assert.Equal(installed, only.Partitions[0].InstallDate.ToUniversalTime());
            Assert.Equal(DiskPartitionAccess.ReadWriteSupported, only.Partitions[0].Access);
            // Letters of every logical disk under every partition are joined with ", " in
            // partition order: C: from index 0, then D: from index 1.
            Assert.Equal("C:, D:", only.DriveLetters);
            // "GPT: Basic Data" matches no DiskPartitionType name, so the second partition falls
            // back to Unknown.
            Assert.Equal(new[] { DiskPartitionType.NTFS, DiskPartitionType.Unknown }, only.Partitions.Select(p => p.Type).ToArray());
            Assert.Equal(DiskPartitionAvailability.RunningOrFullPower, only.Partitions[0].Availability);
            var first = Assert.Single(only.Partitions[0].LogicalDisks);
            Assert.Equal(LogicalDiskDriveType.LocalDisk, first.DriveType);
            Assert.Equal(LogicalDiskStatus.OK, first.Status);
            Assert.Equal(installed, first.InstallDate.ToUniversalTime());
            Assert.Equal("NTFS", first.FileSystem);
            // Access 3 on D: maps to ReadWriteSupported, while C: has no Access property and keeps
            // Unknown.
            Assert.Equal(LogicalDiskAccess.ReadWriteSupported, only.Partitions[1].LogicalDisks[0].Access);
            Assert.Equal(LogicalDiskAccess.Unknown, first.Access);
        }

        /// <summary>
        /// The request combines media types as flags. The expected lists show that only drives of a
        /// requested type come back, in the order they were added, and that the drive whose media
        /// text is "Format is unknown" counts as Unknown.
        /// </summary>
        [Theory]
        [InlineData(DiskDriveMediaType.FixedHardDrive | DiskDriveMediaType.ExternalHardDrive, "Fixed,External")]
        [InlineData(DiskDriveMediaType.RemovableMedia, "Removable")]
        [InlineData(DiskDriveMediaType.Unknown, "Other")]
        [InlineData(DiskDriveMediaType.All, "Fixed,External,Removable,Other")]
        public void GetDiskDrives_KeepsOnlyRequestedMediaTypes(DiskDriveMediaType request, string models)
        {
            // Clear empties the repository so each theory case sees only its own four drives.
            WmiRepository.Clear();
            DriveWithLetter("Fixed", "Fixed hard disk media", "C:");
            DriveWithLetter("External", "External hard disk media", "E:");
            DriveWithLetter("Removable", "Removable Media", "F:");
            DriveWithLetter("Other", "Format is unknown", "G:");

            var drives = new MassStorageManager().GetDiskDrives(request);

            Assert.Equal(models, string.Join(",", drives.Select(d => d.Model)));
        }

        [Theory]
        [InlineData("LocalDisk", LogicalDiskDriveType.LocalDisk)]
        [InlineData(5u, LogicalDiskDriveType.CompactDisc)]
        [InlineData("Floppy", LogicalDiskDriveType.Unknown)]
        [InlineData(9u, LogicalDiskDriveType.Unknown)]
        [InlineData(null, LogicalDiskDriveType.Unknown)]
        public void ParseEnum_MatchesNamesAndDefinedNumbersElseDefault(object value, LogicalDiskDriveType expected)
        {
            // A string must be an enum name and a number must be a defined value (5 is, 9 is not);
            // anything else, null included, yields the given default.
            Assert.Equal(expected, MassStorageUtilities.ParseEnum<LogicalDiskDriveType>(value, LogicalDiskDriveType.Unknown));
        }

        [Theory]
        [InlineData("External hard disk media", DiskDriveMediaType.ExternalHardDrive)]
        [InlineData("Removable Media", DiskDriveMediaType.RemovableMedia)]
        [InlineData("Fixed hard disk media", DiskDriveMediaType.FixedHardDrive)]
        [InlineData("fixed hard disk media", DiskDriveMediaType.Unknown)]
        [InlineData(null, DiskDriveMediaType.Unknown)]
        public void ParseDriveMediaType_ReadsThePrefix(string mediaType, DiskDriveMediaType expected)
        {
            // Matching is case-sensitive, as the lower-case spelling of the fixed-disk text gives
            // Unknown, and null gives Unknown instead of throwing.
            Assert.Equal(expected, MassStorageUtilities.ParseDriveMediaType(mediaType));
        }

        private static LocalSecurityAuthorityHelper OpenPolicy(params string[] lines)
        {
            // A GUID in the name keeps repeated or concurrent runs from sharing a file.
            var file = Path.Combine(Path.GetTempPath(), "lsa-policy-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(file, lines);
            // The variable stays set for the rest of the process, so each call points it at its
            // own fresh file before the helper is built.
            Environment.SetEnvironmentVariable("LSA_POLICY_FILE", file);
            try
            {
                return new LocalSecurityAuthorityHelper();
            }
            finally
            {
                // Deleting in finally removes the file even when the constructor throws, and it
                // means the helper cannot read the file lazily later.
                File.Delete(file);
            }
        }

        [Fact]
        public void LocalSecurityAuthority_ReadsAnAccountsPrivilegesAndRights()
        {
            // Each line is an account name, a colon, and a comma-separated list of privilege and
            // right names.
            using (var lsa = OpenPolicy(
                "backup: SeBackupPrivilege, SeRestorePrivilege, SeServiceLogonRight, SeUnknownRight",
                "Jörg: SeInteractiveLogonRight"))
            {
                // Account lookup ignores case, since "BACKUP" finds the lower-case entry.
                Assert.True(lsa.HasPrivilege("BACKUP", Privileges.SeBackupPrivilege));
                Assert.False(lsa.HasPrivilege("backup", Privileges.SeDebugPrivilege));
                Assert.True(lsa.HasRight("backup", Rights.SeServiceLogonRight));
                Assert.False(lsa.HasRight("Jörg", Rights.SeServiceLogonRight));
                // Names are split by kind: privileges come back only from GetAccountPrivileges and
                // rights only from GetAccountRights, both in file order, and SeUnknownRight, which
                // is in neither enum, is dropped.
                Assert.Equal(new[] { Privileges.SeBackupPrivilege, Privileges.SeRestorePrivilege }, lsa.GetAccountPrivileges("backup").ToArray());
                Assert.Equal(new[] { Rights.SeServiceLogonRight }, lsa.GetAccountRights("backup").ToArray());
                // A non-ASCII account name must survive the round trip through the file.
                Assert.Equal(new[] { Rights.SeInteractiveLogonRight }, lsa.GetAccountRights("Jörg").ToArray());
            }
        }

        [Fact]
        public void LocalSecurityAuthority_ListsTheAccountsHoldingAPrivilegeOrRight()
        {
            // The starred line names an account by SID, and "guest:" lists nothing after its
            // colon.
            using (var lsa = OpenPolicy(
                "backup: SeBackupPrivilege, SeServiceLogonRight",
                "operator: SeBackupPrivilege",
                "*S-1-5-21-0-0-0-1002: SeBackupPrivilege",
                "guest:"))
            {
                // The deleted account's SID isn't mapped to a name, so it is left out.
                Assert.Equal(new[] { "backup", "operator" }, lsa.GetPrivilegedAccounts(Privileges.SeBackupPrivilege));
                // Only accounts that list the given right are returned.
                Assert.Equal(new[] { "backup" }, lsa.GetPrivilegedAccounts(Rights.SeServiceLogonRight));
                Assert.Empty(lsa.GetPrivilegedAccounts(Rights.SeBatchLogonRight));
                // An account listed with an empty list is known, so it gives an empty result
                // instead of throwing as an unknown account does in the next test.
                Assert.Empty(lsa.GetAccountRights("guest"));
            }
        }

        [Fact]
        public void LocalSecurityAuthority_FailuresAreWin32Exceptions()
        {
            // The helper is disposed by using; the throw comes from asking for an account that is
            // absent from the file.
            using (var lsa = OpenPolicy("backup: SeBackupPrivilege"))
            {
                // ERROR_NONE_MAPPED for an account the policy doesn't know.
                Assert.Equal(1332, Assert.Throws<Win32Exception>(() => lsa.GetAccountRights("nobody")).NativeErrorCode);
            }
        }

        /// <summary>
        /// Member names differ from Target's only in case, and name is a public field rather than a
        /// property, so the mapper must match fields as well as properties regardless of case.
        /// </summary>
        private class Source
        {
            public string name = "disk";
            public int SIZE { get; set; } = 40;
            public string Label { get; set; } = "data";
        }

        private class Target
        {
            public string Name { get; set; }
            public int size { get; set; }
            public string Label { get; set; }
        }

        /// <summary>
        /// Label would also match by name, but ForMember replaces that copy with a computed value.
        /// </summary>
        private class SourceToTarget : IMap<Source, Target>
        {
            public void BuildMap(IMapperConfiguration<Source, Target> cfg)
            {
                // With the defaults, "data" and size 40 give "data (40 GB)".
                cfg.ForMember(t => t.Label, s => s.Label + " (" + s.SIZE + " GB)");
            }
        }

        [Fact]
        public void Mapper_MatchesMembersIgnoringCaseAndAppliesForMember()
        {
            var mapper = new Mapper<Source, Target>(new SourceToTarget());

            // Map without a target creates a new Target.
            var mapped = mapper.Map(new Source());
            Assert.Equal(("disk", 40, "data (40 GB)"), (mapped.Name, mapped.size, mapped.Label));

            var existing = new Target();
            var to = existing;
            // The ref overload fills the given object in place, so the reference stays the same
            // and only its members change.
            mapper.Map(new Source { name = "usb" }, ref to);
            Assert.Same(existing, to);
            Assert.Equal("usb", to.Name);

            Target none = null;
            // Given a null reference, the ref overload creates a Target and assigns it back
            // through the ref.
            mapper.Map(new Source(), ref none);
            Assert.Equal("data (40 GB)", none.Label);
        }

        [Fact]
        public void TalvivelPortal_PathIsItsPageInTheInstallLocationOnceItsKeyIsWritten()
        {
            // Path is expected to be null while this key is missing and to follow the key once it
            // is written.
            const string key = @"SOFTWARE\TalviVel\InfoStage\Portal";
            // The portal is created before the key exists, so Path must be read from the registry
            // on each access rather than at construction.
            var portal = new TalvivelPortal();
            // Passing false makes the delete a no-op when the key is absent, so both a clean
            // machine and a leftover key start from nothing.
            Registry.LocalMachine.DeleteSubKeyTree(key, false);
            Assert.Null(portal.Path);
            try
            {
                using (var written = Registry.LocalMachine.CreateSubKey(key))
                {
                    written.SetValue("InstallLocation", "/opt/portal");
                }

                // The page name is appended to InstallLocation with Path.Combine, so the separator
                // follows the running platform.
                Assert.Equal(Path.Combine("/opt/portal", "PortalLoginPage"), portal.Path);
            }
            finally
            {
                // Removing the key in finally keeps later runs starting with Path null, even if
                // the assertion above fails.
                Registry.LocalMachine.DeleteSubKeyTree(key, false);
            }
        }
    }
}
