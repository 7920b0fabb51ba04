using System;
using System.Diagnostics;
using System.Globalization;

namespace DraneTia.Installer.SPInstaller.Core
{
    /// <summary>
    /// Provides information about an installed DraneTia application.
    /// </summary>
    [DebuggerDisplay("{DisplayName,nq} version {Version,nq} in {InstallLocation,nq}")]
    public sealed class ApplicationInfo
    {
        /// <summary>
        /// All three values are required; a registry entry lacking any of them raises
        /// ArgumentNullException, which the registry reader catches as ArgumentException to skip
        /// that entry.
        /// </summary>
        public ApplicationInfo(string displayName, string displayVersion, string installLocation)
        {
            if (displayName == null)
            {
                throw new ArgumentNullException("displayName");
            }
            if (displayVersion == null)
            {
                throw new ArgumentNullException("displayVersion");
            }
            if (installLocation == null)
            {
                throw new ArgumentNullException("installLocation");
            }

            DisplayName = displayName;
            DisplayVersion = displayVersion;
            // The version is parsed once here, so a display version that ApplicationVersion cannot
            // parse makes construction fail rather than a later comparison.
            Version = ApplicationVersion.FromDisplayVersion(displayVersion);
            InstallLocation = installLocation;
        }

        /// <summary>
        /// Gets the display name of the application.
        /// </summary>
        /// <value>The display name of the application.</value>
        public string DisplayName { get; private set; }

        /// <summary>
        /// Gets the display version of the application.
        /// </summary>
        /// <value>The display version of the application.</value>
        public string DisplayVersion { get; private set; }

        /// <summary>
        /// Gets the application version.
        /// </summary>
        /// <value>The application version.</value>
        public ApplicationVersion Version { get; private set; }

        /// <summary>
        /// Gets the installation root path of the application.
        /// </summary>
        /// <value>The installation root path of the application.</value>
        public string InstallLocation { get; private set; }

        /// <summary>
        /// Converts this application info into a string.
        /// </summary>
        /// <returns>A string of display name and path.</returns>
        public override string ToString()
        {
            // Display name plus path tells apart several installations of the same product in a
            // list.
            return string.Format(CultureInfo.CurrentCulture, "{0} ({1})", DisplayName, InstallLocation);
        }
    }
}
