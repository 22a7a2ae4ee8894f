using System;
using System.Runtime.InteropServices;

namespace I18NTranslation
{
	/// <summary>
	/// Native translation engine: the language it translates to (null pointer for the default
	/// language) and the folder of its message stores, both as UTF-16 strings.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct TranslationEngine
	{
		public IntPtr languageID_;

		public IntPtr storesLocation_;
	}
}
