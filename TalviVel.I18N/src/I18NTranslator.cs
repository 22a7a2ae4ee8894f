using System;
using System.Runtime.InteropServices;

namespace TalviVel.I18N
{
	public partial class I18NTranslator
	{
		/// <summary>
		/// Opens the native engine for the language (null for the default language) over the
		/// folder that holds the message stores.
		/// </summary>
		private unsafe void Initialize(string languageID, string storesLocation)
		{
			this.engine = (I18NTranslation.TranslationEngine*)Marshal.AllocHGlobal(sizeof(I18NTranslation.TranslationEngine));
			this.engine->languageID_ = Marshal.StringToHGlobalUni(languageID);
			this.engine->storesLocation_ = Marshal.StringToHGlobalUni(storesLocation);
		}
	}
}
