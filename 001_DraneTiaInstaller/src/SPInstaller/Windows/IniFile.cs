using System;
using System.ComponentModel;
using DraneTia.Installer.SPInstaller.Core;
using DraneTia.Installer.SPInstaller.Properties;
using System.Globalization;

namespace DraneTia.Installer.SPInstaller.Windows
{
    /// <summary>
    /// Wrapper for a legacy .ini file.
    /// </summary>
    internal sealed class IniFile : IIniFile
    {
        private string _iniPath;
        private IWin32 _win32;

        /// <summary>
        /// Creates an instance of <see cref="IniFile"/>.
        /// </summary>
        /// <param name="iniPath">Path of the .ini file.</param>
        /// <param name="fileSystem">The file system service.</param>
        /// <param name="win32">The access to Win32 API.</param>
        internal IniFile(string iniPath, IFileSystem fileSystem, IWin32 win32)
        {
            if (iniPath == null)
            {
                throw new ArgumentNullException("iniPath");
            }
            if (fileSystem == null)
            {
                throw new ArgumentNullException("fileSystem");
            }
            if (win32 == null)
            {
                throw new ArgumentNullException("win32");
            }
            // A missing file fails here, at construction, rather than silently yielding default
            // values on every read.
            if (!fileSystem.FileExists(iniPath))
            {
                throw new System.IO.FileNotFoundException(
                    string.Format(CultureInfo.CurrentCulture, Resources.ExceptionFileNotFound, iniPath),
                    iniPath);
            }
            _iniPath = iniPath;
            _win32 = win32;
        }

        /// <summary>
        /// Reads an .ini file setting.
        /// </summary>
        /// <param name="section">Section in the .ini file.</param>
        /// <param name="key">Name of the value in <paramref name="section"/></param>
        /// <returns>The value of <paramref name="key"/> or <paramref name="section"/> is not present.</returns>
        public string ReadSetting(string section, string key)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            try
            {
                return _win32.GetPrivateProfileString(_iniPath, section, key);
            }
            catch (Win32Exception ex)
            {
                // The Win32 error is wrapped with the section, key and path so the message
                // identifies which read failed.
                throw new InvalidOperationException(
                    string.Format(CultureInfo.CurrentCulture, Resources.ExceptionCannotReadfromIni, section, key, _iniPath),
                    ex);
            }
        }
    }
}
