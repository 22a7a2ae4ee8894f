/*
 * Declares the advapi32 LSA policy functions and the structs they exchange, for use inside this
 * assembly. A caller opens a policy handle with LsaOpenPolicy, passes that handle to the
 * enumeration and lookup functions, and closes it with LsaClose. Buffers those functions hand back
 * through IntPtr parameters are released with LsaFreeMemory. The status results are NTSTATUS
 * codes, which LsaNtStatusToWinError turns into Win32 error codes.
 */
using System;
using System.Runtime.InteropServices;

namespace TalviVel.UI.Shared.Utility.LocalSecurityAuthority
{
    /// <summary>
    /// P/Invoke declarations of the LSA policy functions of advapi32 (ntsecapi.h) and the structs
    /// they exchange.
    /// </summary>
    internal static class LocalSecurityAuthorityAPI
    {
        #region Structures
        /// <summary>
        /// Sequential layout marshals fields in declaration order, so order and sizes must match
        /// the native struct; IntPtr fields follow the process's pointer width.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct LSA_OBJECT_ATTRIBUTES
        {
            public int Length;
            public IntPtr RootDirectory;
            public IntPtr ObjectName;
            public uint Attributes;
            public IntPtr SecurityDescriptor;
            public IntPtr SecurityQualityOfService;
        }

        /// <summary>
        /// A counted UTF-16 string; Length and MaximumLength are in bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct LSA_UNICODE_STRING
        {
            /// <summary>
            /// Counts bytes without a terminator: "SeBackupPrivilege" has 17 characters, so Length
            /// is 34.
            /// </summary>
            public ushort Length;
            public ushort MaximumLength;
            /// <summary>
            /// The native side reads Length bytes from this pointer rather than stopping at a
            /// terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string Buffer;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct LSA_ENUMERATION_INFORMATION
        {
            /// <summary>
            /// Points into the buffer LsaEnumerateAccountsWithUserRight returns, so it is valid
            /// only until that buffer is freed.
            /// </summary>
            public IntPtr Sid;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct LSA_TRANSLATED_NAME
        {
            /// <summary>
            /// Use holds a SID_NAME_USE value; DomainIndex indexes the referenced domain list, or
            /// is -1 when there is no domain.
            /// </summary>
            public int Use;
            public LSA_UNICODE_STRING Name;
            public int DomainIndex;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct LSA_TRANSLATED_SID2
        {
            /// <summary>
            /// Sid points into the returned buffer; DomainIndex indexes the referenced domain list.
            /// </summary>
            public int Use;
            public IntPtr Sid;
            public int DomainIndex;
            public uint Flags;
        }
        #endregion

        #region Functions
        /// <summary>
        /// A null SystemName targets the local system; a one-element array names another system.
        /// </summary>
        [DllImport("advapi32.dll")]
        internal static extern uint LsaOpenPolicy(
            LSA_UNICODE_STRING[] SystemName,
            ref LSA_OBJECT_ATTRIBUTES ObjectAttributes,
            uint DesiredAccess,
            out IntPtr PolicyHandle);

        [DllImport("advapi32.dll")]
        internal static extern uint LsaClose(IntPtr ObjectHandle);

        [DllImport("advapi32.dll")]
        internal static extern int LsaNtStatusToWinError(int Status);

        /// <summary>
        /// UserRights receives CountOfRights LSA_UNICODE_STRING entries in a single buffer that is
        /// freed with LsaFreeMemory.
        /// </summary>
        [DllImport("advapi32.dll")]
        internal static extern uint LsaEnumerateAccountRights(
            IntPtr PolicyHandle,
            IntPtr AccountSid,
            out IntPtr UserRights,
            out uint CountOfRights);

        [DllImport("advapi32.dll")]
        internal static extern uint LsaFreeMemory(IntPtr Buffer);

        /// <summary>
        /// Fills EnumerationBuffer with CountReturned LSA_ENUMERATION_INFORMATION entries, one per
        /// account holding the right.
        /// </summary>
        [DllImport("advapi32.dll")]
        internal static extern uint LsaEnumerateAccountsWithUserRight(
            IntPtr PolicyHandle,
            LSA_UNICODE_STRING[] UserRights,
            out IntPtr EnumerationBuffer,
            out int CountReturned);

        [DllImport("advapi32.dll")]
        internal static extern uint LsaLookupSids(
            IntPtr PolicyHandle,
            int Count,
            IntPtr Sids,
            out IntPtr ReferencedDomains,
            out IntPtr Names);

        /// <summary>
        /// Sids receives an LSA_TRANSLATED_SID2 array, one entry per name, and ReferencedDomains
        /// receives the domain list; both are freed with LsaFreeMemory.
        /// </summary>
        [DllImport("advapi32.dll")]
        internal static extern int LsaLookupNames2(
            IntPtr PolicyHandle,
            uint Flags,
            uint Count,
            LSA_UNICODE_STRING[] Names,
            ref IntPtr ReferencedDomains,
            ref IntPtr Sids);
        #endregion
    }
}
