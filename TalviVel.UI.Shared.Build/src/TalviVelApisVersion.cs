using System;
using System.Globalization;

namespace TalviVel.UI.Shared.Build
{
	/// <summary>
	/// Stores version information throughout the TalviVel environment.
	/// </summary>
	public class TalviVelApisVersion
	{
	    /// <summary>
		/// Major TalviVel version.
		/// </summary>
		private const string MAJOR = "9";
		/// <summary>
		/// Minor TalviVel version.
		/// </summary>
		private const string MINOR = "4";
		/// <summary>
		/// Patch version.
		/// </summary>
		private const string PATCH = "0";
		/// <summary>
		/// Build version.
		/// </summary>
		private const string BUILD = "0";
		/// <summary>
		/// Full TalviVel version including the build.
		/// </summary>
		public const string Version = MAJOR + "." + MINOR + "." + PATCH + "." + BUILD;
		/// <summary>
		/// Date of the build.
		/// </summary>
		private const string buildDate = "1/10/2020 3:37:49 PM";
		/// <summary>
		/// Copyright date.
		/// </summary>
		public const string CopyrightDate = "© 2024 Contoso Software";
		/// <summary>
		/// Company name.
		/// </summary>
		public const string CompanyName = "Contoso Software";
		/// <summary>
		/// Build date used by the agent name tool, in the same format as buildDate.
		/// </summary>
		public const string AgentNameToolBuildDate = "1/10/2020 3:37:49 PM";

		/// <summary>
		/// Provides the Build Date in UTC for the build as a Datetime object.
		/// </summary>
		public static DateTime BuildDate
		{
			// The string is parsed on each access, never cached.
			get
			{
				// AssumeUniversal makes the parsed value UTC-based, but ParseExact then returns it
				// converted to local time, so ToUniversalTime restores UTC. The format needs the
				// invariant culture and one- or two-digit month, day and hour with AM/PM, as in
				// buildDate; any other shape throws FormatException on every read.
				return DateTime.ParseExact(buildDate, "M/d/yyyy h:mm:ss tt", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal).ToUniversalTime();
			}
		}
	}
}
