using Microsoft.Win32;

namespace TalviVel.UI.Shared.Utility
{
    /// <summary>
    /// A helper application installed on this machine, found through the registry.
    /// </summary>
    public abstract class Base3PartyApp
    {
        /// <summary>
        /// The registry value, under the application's key, that holds its install location.
        /// </summary>
        private const string InstallLocationValue = "InstallLocation";

        /// <summary>Relative page or program name of the application.</summary>
        protected abstract string path { get; }

        /// <summary>Display title of the application.</summary>
        public abstract string Title { get; }

        /// <summary>Comma-separated local machine registry keys, tried in order.</summary>
        protected abstract string regKeys { get; }

        /// <summary>
        /// Gets the install location read from the first of the <see cref="regKeys"/> that exists,
        /// joined with <see cref="path"/>, or null when none does, i.e. the application is not installed.
        /// </summary>
        public string Path
        {
            get
            {
                foreach (var regKey in this.regKeys.Split(','))
                {
                    using (var key = Registry.LocalMachine.OpenSubKey(regKey.Trim()))
                    {
                        if (key != null)
                        {
                            var location = key.GetValue(InstallLocationValue) as string;
                            return location == null ? null : System.IO.Path.Combine(location, this.path);
                        }
                    }
                }

                return null;
            }
        }
    }
}
