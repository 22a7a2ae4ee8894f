/*
 * Declares the P/Invoke entry for WinVerifyTrust in wintrust.dll, taking a window handle, an
 * action GUID and trust data, and returning its result.
 */
using System;
using System.Runtime.InteropServices;

namespace TalviVel.UI.Shared.Utility
{
  internal static class NativeMethods
  {
    [DllImport("wintrust.dll", EntryPoint = "WinVerifyTrust", ExactSpelling = true, CharSet = CharSet.Unicode)]
    public static extern WinTrust.WinVerifyTrustResult WinVerifyTrust(
      [In]IntPtr hwnd,
      [In][MarshalAs(UnmanagedType.LPStruct)]Guid pgActionID,
      [In]WinTrust.WinTrustData pWVTData);
  }
}
