using System;
using System.Runtime.InteropServices;

namespace I18NMessage
{
	/// <summary>
	/// Native severity; the values equal I18NSeverity's, which the managed constructors cast to it.
	/// </summary>
	internal enum MessageSeverity
	{
		D = 0,
		I = 1,
		W = 2,
		E = 3,
		F = 4,
		S = 5,
	}

	/// <summary>
	/// Native message, 224 bytes: its id, severity and parameter list. Each parameter is kept as
	/// a UTF-16 string on the unmanaged heap.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 224)]
	internal unsafe struct Message
	{
		public int id_;

		public int severity_;

		public int parameterCount_;

		public IntPtr* parameters_;
	}
}
