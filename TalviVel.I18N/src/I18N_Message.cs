using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace TalviVel.I18N
{
	public partial class I18N_Message
	{
		/// <summary>
		/// Appends each managed parameter to the native message's parameter list as invariant text;
		/// a null parameter becomes an empty string and a null array adds nothing.
		/// </summary>
		private unsafe void AddParameters(object[] @params)
		{
			int added = @params == null ? 0 : @params.Length;
			int count = this.message->parameterCount_ + added;
			IntPtr* parameters = (IntPtr*)Marshal.AllocHGlobal(IntPtr.Size * Math.Max(count, 1));
			for (int i = 0; i < this.message->parameterCount_; i++)
			{
				parameters[i] = this.message->parameters_[i];
			}
			for (int i = 0; i < added; i++)
			{
				parameters[this.message->parameterCount_ + i] = Marshal.StringToHGlobalUni(Convert.ToString(@params[i], CultureInfo.InvariantCulture));
			}
			if (this.message->parameters_ != null)
			{
				Marshal.FreeHGlobal((IntPtr)this.message->parameters_);
			}
			this.message->parameters_ = parameters;
			this.message->parameterCount_ = count;
		}
	}
}
