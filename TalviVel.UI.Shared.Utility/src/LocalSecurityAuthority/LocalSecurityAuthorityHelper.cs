/*
 * Opens one Local Security Authority policy handle when constructed, uses it for every query, and
 * closes it in Dispose, so callers construct, query, then dispose. Account queries turn a name
 * into a SID with LsaLookupNames2, copy that SID into unmanaged memory, and list its right strings
 * with LsaEnumerateAccountRights; the public methods match those strings against the names of
 * Privileges and Rights members. Right queries go the other way: LsaEnumerateAccountsWithUserRight
 * yields SIDs, which LsaLookupSids turns into account names. Failure statuses become
 * UnauthorizedAccessException for access denied, OutOfMemoryException for the two memory statuses,
 * and Win32Exception otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;
using static TalviVel.UI.Shared.Utility.LocalSecurityAuthority.LocalSecurityAuthorityAPI;

namespace TalviVel.UI.Shared.Utility.LocalSecurityAuthority
{
    public class LocalSecurityAuthorityHelper : IDisposable
    {
        #region Private Constants
        /// <summary>
        /// These are NTSTATUS values, compared with the uint results of the LSA calls and cast to
        /// int only when passed to LsaNtStatusToWinError.
        /// </summary>
        private const uint STATUS_ACCESS_DENIED = 0xC0000022;
        private const uint STATUS_INSUFFICIENT_RESOURCES = 0xC000009A;
        private const uint STATUS_NO_MEMORY = 0xC0000017;
        // Not failures: some SIDs weren't mapped to names, or no account holds the right.
        private const uint STATUS_SOME_NOT_MAPPED = 0x00000107;
        private const uint STATUS_NO_MORE_ENTRIES = 0x8000001A;
        /// <summary>
        /// Compared with LSA_TRANSLATED_NAME.Use; a name entry of this type is skipped rather than
        /// added to the account list.
        /// </summary>
        private const int SID_TYPE_UNKNOWN = 8;
        #endregion

        #region Private Properties
        /// <summary>
        /// Set by LsaOpenPolicy in Initialize and used by every query; zero means no open handle.
        /// </summary>
        private IntPtr lsaHandle;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor for the LocalSecurityAuthority object.
        /// </summary>
        public LocalSecurityAuthorityHelper()
        {
            // A null name leaves the system-name array null, so LsaOpenPolicy opens the local
            // computer's policy.
            this.Initialize(null);
        }

        /// <summary>
        /// Constructor for the LocalSecurityAuthority object.
        /// </summary>
        /// <param name="systemName">
        /// The name of the system whose policy is to be opened.
        /// </param>
        public LocalSecurityAuthorityHelper(string systemName)
        {
            this.Initialize(systemName);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Releases all of the resources used by the current instance of the
        /// LocalSecurityAuthority.
        /// </summary>
        public void Dispose()
        {
            // Dispose resets the handle to zero after closing it, so a second call finds zero and
            // does not call LsaClose again.
            if (this.lsaHandle != IntPtr.Zero)
            {
                LsaClose(this.lsaHandle);
                this.lsaHandle = IntPtr.Zero;
            }

            GC.SuppressFinalize(this);
        }
        #endregion

        #region Private Methods
        private void Initialize(string systemName)
        {
            this.lsaHandle = IntPtr.Zero;

            // The struct is passed by ref, so C# requires every field to be assigned first; all
            // pointers are zeroed and Length carries the struct's marshaled size.
            LSA_OBJECT_ATTRIBUTES localAttributes;
            localAttributes.RootDirectory = IntPtr.Zero;
            localAttributes.ObjectName = IntPtr.Zero;
            localAttributes.Attributes = 0;
            localAttributes.SecurityDescriptor = IntPtr.Zero;
            localAttributes.SecurityQualityOfService = IntPtr.Zero;
            localAttributes.Length = Marshal.SizeOf(typeof(LSA_OBJECT_ATTRIBUTES));

            // A named system is passed as a one-element LSA string array.
            LSA_UNICODE_STRING[] systemNameParm = null;
            if (systemName != null)
            {
                systemNameParm = new LSA_UNICODE_STRING[1];
                systemNameParm[0] = this.InitLsaString(systemName);
            }

            uint result = LsaOpenPolicy(systemNameParm, ref localAttributes,
                0x000F0FFF, out this.lsaHandle);

            // This status-to-exception mapping matches ThrowException; keep the two in step when
            // adding cases.
            if (result != 0)
            {
                if (result == LocalSecurityAuthorityHelper.STATUS_ACCESS_DENIED)
                {
                    throw new UnauthorizedAccessException();
                }
                else if (result == LocalSecurityAuthorityHelper.STATUS_INSUFFICIENT_RESOURCES ||
                    result == LocalSecurityAuthorityHelper.STATUS_NO_MEMORY)
                {
                    throw new OutOfMemoryException();
                }
                else
                {
                    throw new Win32Exception(LsaNtStatusToWinError((int)result));
                }
            }
        }

        private List<string> EnumerateAccountRights(string account)
        {
            List<string> rights = new List<string>();
            // GetAccountSID throws Win32Exception on any nonzero lookup status, so an unresolvable
            // name raises rather than yielding an empty list.
            IntPtr sid = this.GetAccountSID(account);

            if (sid != IntPtr.Zero)
            {
                IntPtr enumerationBuffer;
                uint countOfRights;
                LSA_UNICODE_STRING userRight;

                // The status is not thrown here: a nonzero result skips the loop and the method
                // returns an empty list.
                uint result = LsaEnumerateAccountRights(this.lsaHandle, sid, out enumerationBuffer, out countOfRights);

                try
                {
                    IntPtr tempPtr = enumerationBuffer;
                    if (result == 0)
                    {
                        // The buffer holds countOfRights LSA_UNICODE_STRING structs back to back;
                        // with three rights the pointer is read three times, advancing by the
                        // struct's marshaled size each time.
                        for (int i = 0; i < countOfRights; i++)
                        {
                            userRight = (LSA_UNICODE_STRING)Marshal.PtrToStructure(tempPtr, typeof(LSA_UNICODE_STRING));
                            // Each string is a right name; HasPrivilege, HasRight and the Get
                            // methods compare it with enum member names.
                            rights.Add(userRight.Buffer);
                            tempPtr = IntPtr.Add(tempPtr, Marshal.SizeOf(userRight));
                        }
                    }
                }
                catch (Exception ex) 
                { 
                    string message = ex.Message; 
                } 
                finally 
                { 
                    // The buffer LSA gave back is freed on every path, including when the
                    // enumeration returned a nonzero status, and so is the copied SID.
                    LsaFreeMemory(enumerationBuffer);
                    Marshal.FreeHGlobal(sid);
                }
            }

            return rights;
        }

        /// <summary>
        /// Lists the names of accounts that hold the named right. The SIDs from the enumeration are
        /// turned into names with LsaLookupSids; SIDs it can't map, such as those of deleted
        /// accounts, are left out. The list is empty when no account holds the right, and any other
        /// failure status from either call throws.
        /// </summary>
        private List<string> EnumerateAccountsWithUserRight(string privilege)
        {
            List<string> accounts = new List<string>();

            LSA_UNICODE_STRING[] userRights = new LSA_UNICODE_STRING[1];
            userRights[0] = this.InitLsaString(privilege);

            IntPtr enumBuffer;
            int countReturned;
            uint result = LsaEnumerateAccountsWithUserRight(this.lsaHandle, userRights, out enumBuffer, out countReturned);

            if (result == 0)
            {
                // Each LSA_ENUMERATION_INFORMATION holds one SID pointer, read here in buffer
                // order.
                var infos = new LSA_ENUMERATION_INFORMATION[countReturned];
                long offset = enumBuffer.ToInt64();

                for (int i = 0; i < countReturned; i++)
                {
                    infos[i] = (LSA_ENUMERATION_INFORMATION)Marshal.PtrToStructure(
                    (IntPtr)offset, typeof(LSA_ENUMERATION_INFORMATION));
                    offset += Marshal.SizeOf(typeof(LSA_ENUMERATION_INFORMATION));
                }

                IntPtr domainList, namesList;
                // Because each entry is just a SID pointer, the enumeration buffer itself serves
                // as the SID array that LsaLookupSids takes, with infos.Length as its count.
                result = LsaLookupSids(this.lsaHandle, infos.Length, enumBuffer, out domainList, out namesList);

                if (result == 0 || result == LocalSecurityAuthorityHelper.STATUS_SOME_NOT_MAPPED)
                {
                    // LsaLookupSids returns one translated name per SID, in the same order, so the
                    // same count drives this loop.
                    var names = new LSA_TRANSLATED_NAME[countReturned];
                    offset = namesList.ToInt64();

                    for (int i = 0; i < countReturned; i++)
                    {
                        names[i] = (LSA_TRANSLATED_NAME)Marshal.PtrToStructure((IntPtr)offset, typeof(LSA_TRANSLATED_NAME));
                        offset += Marshal.SizeOf(typeof(LSA_TRANSLATED_NAME));
                        if (names[i].Use == LocalSecurityAuthorityHelper.SID_TYPE_UNKNOWN)
                        {
                            continue;
                        }

                        var thisAccount = names[i].Name;
                        // Length is in bytes of UTF-16 text, so a Length of 10 gives 5 characters;
                        // Substring keeps only those.
                        accounts.Add(thisAccount.Buffer.Substring(0, thisAccount.Length / 2));
                    }

                    // The names are managed strings by now, so all three LSA buffers can be freed
                    // before returning.
                    LsaFreeMemory(enumBuffer);
                    LsaFreeMemory(domainList);
                    LsaFreeMemory(namesList);
                }
                else
                {
                    // The buffers are freed first because ThrowException never returns.
                    LsaFreeMemory(enumBuffer);
                    LsaFreeMemory(domainList);
                    LsaFreeMemory(namesList);
                    ThrowException(result);
                }
            }
            else if (result != LocalSecurityAuthorityHelper.STATUS_NO_MORE_ENTRIES)
            {
                ThrowException(result);
            }

            return accounts;
        }

        private LSA_UNICODE_STRING InitLsaString(string value)
        {
            // 0x7ffe is 32766 characters: Length becomes 65532 bytes and MaximumLength 65534, both
            // within ushort. One more character would make MaximumLength 65536 and wrap to 0.
            if (value.Length > 0x7ffe)
            {
                throw new ArgumentException("String value was longer than 32KB.");
            }

            var lsaString = new LSA_UNICODE_STRING();
            lsaString.Buffer = value;
            // Length counts the UTF-16 bytes without a terminator; MaximumLength adds two bytes
            // for one.
            lsaString.Length = (ushort)(value.Length * 2);
            lsaString.MaximumLength = (ushort)(lsaString.Length + 2);

            return lsaString;
        }

        /// <summary>
        /// Looks up one account name and returns a copy of its SID, which the caller frees with
        /// Marshal.FreeHGlobal. The copy is made before the lookup buffer that holds the SID is freed.
        /// </summary>
        private IntPtr GetAccountSID(string account)
        {
            LSA_UNICODE_STRING[] names = new LSA_UNICODE_STRING[1];
            LSA_TRANSLATED_SID2 lts = new LSA_TRANSLATED_SID2();
            IntPtr tsids = IntPtr.Zero;
            IntPtr tdom = IntPtr.Zero;

            names[0] = this.InitLsaString(account);
            lts.Sid = IntPtr.Zero;

            // One name is looked up, with flags 0; tdom and tsids receive LSA-allocated buffers
            // that are freed below.
            int result = LsaLookupNames2(
                this.lsaHandle,
                0,
                1,
                names,
                ref tdom,
                ref tsids
            );

            if (result != 0)
            {
                throw new Win32Exception(LsaNtStatusToWinError(result));
            }

            // Only the first LSA_TRANSLATED_SID2 is read, since exactly one name was passed.
            lts = (LSA_TRANSLATED_SID2)Marshal.PtrToStructure(
                tsids,
                typeof(LSA_TRANSLATED_SID2)
            );

            // SecurityIdentifier reads the SID from LSA memory; its binary form is then copied
            // into a new HGlobal block, which outlives the LsaFreeMemory calls below.
            var accountSid = new SecurityIdentifier(lts.Sid);
            var sidBytes = new byte[accountSid.BinaryLength];
            accountSid.GetBinaryForm(sidBytes, 0);
            IntPtr sid = Marshal.AllocHGlobal(sidBytes.Length);
            Marshal.Copy(sidBytes, 0, sid, sidBytes.Length);

            LsaFreeMemory(tsids);
            LsaFreeMemory(tdom);

            return sid;
        }

        /// <summary>
        /// Never returns normally; callers free any LSA buffers before calling it.
        /// </summary>
        private void ThrowException(uint result)
        {
            if (result == LocalSecurityAuthorityHelper.STATUS_ACCESS_DENIED)
            {
                throw new UnauthorizedAccessException();
            }
            else if (result == LocalSecurityAuthorityHelper.STATUS_INSUFFICIENT_RESOURCES ||
                result == LocalSecurityAuthorityHelper.STATUS_NO_MEMORY)
            {
                throw new OutOfMemoryException();
            }
            else
            {
                throw new Win32Exception(LsaNtStatusToWinError((int)result));
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Each call enumerates the account's rights again; Contains needs an exact, case-sensitive
        /// match with the enum member's name.
        /// </summary>
        public bool HasPrivilege(string account, Privileges privilege)
        {
            var privilegesList = this.EnumerateAccountRights(account);
            return privilegesList.Contains(privilege.ToString());
        }

        public bool HasRight(string account, Rights right)
        {
            var rightsList = this.EnumerateAccountRights(account);
            return rightsList.Contains(right.ToString());
        }

        public List<Privileges> GetAccountPrivileges(string account)
        {
            var privileges = new List<Privileges>();
            var privilegesList = this.EnumerateAccountRights(account);

            foreach (var privilege in privilegesList)
            {
                // IsDefined with a string is case-sensitive; a right name with no matching member
                // of the enum is dropped from the result.
                if (Enum.IsDefined(typeof(Privileges), privilege))
                {
                    privileges.Add(
                        (Privileges)Enum.Parse(
                            typeof(Privileges),
                            privilege
                        )
                    );
                }
            }

            return privileges;
        }

        public List<Rights> GetAccountRights(string account)
        {
            var rights = new List<Rights>();
            var rightsList = this.EnumerateAccountRights(account);

            foreach (var right in rightsList)
            {
                if (Enum.IsDefined(typeof(Rights), right))
                {
                    rights.Add(
                        (Rights)Enum.Parse(
                            typeof(Rights),
                            right
                        )
                    );
                }
            }

            return rights;
        }

        /// <summary>
        /// Both overloads pass the enum member's name as the right string, so a member name must
        /// match the LSA right name exactly to find any accounts.
        /// </summary>
        public List<string> GetPrivilegedAccounts(Privileges userPrivilege)
        {
            return this.EnumerateAccountsWithUserRight(userPrivilege.ToString());
        }

        public List<string> GetPrivilegedAccounts(Rights userRight)
        {
            return this.EnumerateAccountsWithUserRight(userRight.ToString());
        }
        #endregion
    }
}
