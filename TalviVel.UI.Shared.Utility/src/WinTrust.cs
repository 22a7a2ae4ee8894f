using System;
using System.Runtime.InteropServices;

namespace TalviVel.UI.Shared.Utility
{
  /// <summary>
  /// Types of the Authenticode check that NativeMethods.WinVerifyTrust declares (wintrust.h).
  /// </summary>
  internal static class WinTrust
  {
    /// <summary>
    /// The LONG that WinVerifyTrust returns; failures are HRESULT-style codes above 0x80000000.
    /// </summary>
    internal enum WinVerifyTrustResult : uint
    {
      Success = 0,
      ProviderUnknown = 0x800B0001,
      ActionUnknown = 0x800B0002,
      SubjectFormUnknown = 0x800B0003,
      SubjectNotTrusted = 0x800B0004,
      NoSignature = 0x800B0100,
      ExplicitDistrust = 0x800B0111,
      SecuritySettings = 0x80092026,
    }

    /// <summary>
    /// WINTRUST_DATA; a class, so it is passed to WinVerifyTrust as a pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal class WinTrustData
    {
      public uint StructSize = (uint)Marshal.SizeOf(typeof(WinTrustData));
      public IntPtr PolicyCallbackData;
      public IntPtr SIPClientData;
      public uint UIChoice;
      public uint RevocationChecks;
      public uint UnionChoice;
      public IntPtr FileInfoPtr;
      public uint StateAction;
      public IntPtr StateData;
      public IntPtr URLReference;
      public uint ProvFlags;
      public uint UIContext;
      public IntPtr SignatureSettings;
    }
  }
}
