/*
 * Decides whether an installation runs with impersonation by reading the
 * IMPERSONATION/use_impersonation entry of an av.ini file. The av.ini location is resolved first:
 * from the install root when that folder has no system.ini, otherwise from the system_tables_loc
 * directory named in system.ini. File-existence checks go through the injected file system and INI
 * reading goes through the Win32 wrapper, so both can be replaced. A missing file or setting gives
 * false rather than an error.
 */
using System;
using System.Globalization;
using System.IO;
using DraneTia.Installer.SPInstaller.Properties;
using DraneTia.Installer.SPInstaller.Windows;

namespace DraneTia.Installer.SPInstaller.Core
{
    /// <summary>
    /// Provides environment information about an installation.
    /// </summary>
    internal sealed class AvSystemInfo : IAvSystemInfo
    {
        private IFileSystem _fileSystem;
        private IWin32 _win32;

        public AvSystemInfo(IFileSystem fileSystem, IWin32 win32)
        {
            if (fileSystem == null)
            {
                throw new ArgumentNullException("fileSystem");
            }
            if (win32 == null)
            {
                throw new ArgumentNullException("win32");
            }

            _fileSystem = fileSystem;
            _win32 = win32;
        }

        /// <summary>
        /// Indicates whether the installation uses impersonation.
        /// </summary>
        /// <param name="installPath">The installation root.</param>
        /// <returns>True if impersonation is used, otherwise false.</returns>
        public bool IsUsingImpersonation(string installPath)
        {
            if (installPath == null)
            {
                throw new ArgumentNullException("installPath");
            }
            // A null result covers both a system.ini without system_tables_loc and an av.ini that
            // does not exist; either case means no impersonation.
            IIniFile avIni = OpenAvIni(installPath);
            if (avIni == null)
            {
                return false;
            }
            string impValue = avIni.ReadSetting("IMPERSONATION", "use_impersonation");
            if (impValue == null)
            {
                return false;
            }

            // Matching ignores case and surrounding spaces: " true " becomes "TRUE" and gives
            // true, while "yes" or "0" gives false.
            impValue = impValue.Trim().ToUpperInvariant();
            return impValue == ".T." || impValue == "T" || impValue == "1" || impValue == "TRUE";
        }

        private IIniFile OpenAvIni(string installPath)
        {
            string avIniFile = GetAvIniPath(installPath);
            if (avIniFile == null)
            {
                return null;
            }

            // av.ini doesn't have to exist.
            if (!_fileSystem.FileExists(avIniFile))
            {
                return null;
            }
            return _win32.OpenIni(avIniFile);
        }

        private string GetAvIniPath(string installPath)
        {
            IIniFile sysIni = OpenSysIni(installPath);
            if (sysIni == null)
            {
                // Without system.ini, av.ini is expected directly in the install root.
                return Path.Combine(installPath, "av.ini");
            }

            string sysTablesLocation = sysIni.ReadSetting("SYSTEM", "system_tables_loc");
            if (sysTablesLocation == null)
            {
                return null;
            }

            // A configured but missing system data directory is treated as an error, unlike a
            // missing av.ini inside an existing directory.
            if (!_fileSystem.DirectoryExists(sysTablesLocation))
            {
                throw new InstallerException(string.Format(CultureInfo.CurrentCulture, Resources.ExceptionSystemDataDirectoryDoesNotExist, sysTablesLocation));
            }

            return Path.Combine(sysTablesLocation, "av.ini");
        }

        private IIniFile OpenSysIni(string installPath)
        {
            string sysIniFile = Path.Combine(installPath, "system.ini");
            if (!_fileSystem.FileExists(sysIniFile))
            {
                return null;
            }
            return _win32.OpenIni(sysIniFile);
        }
    }
}
