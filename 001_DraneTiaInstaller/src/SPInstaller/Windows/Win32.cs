using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using DraneTia.Installer.SPInstaller.Core;

namespace DraneTia.Installer.SPInstaller.Windows
{
    /// <summary>
    /// Provides access to selected Win32 APIs.
    /// </summary>
    internal sealed class Win32 : IWin32
    {
        private IFileSystem _fileSystem;

        /// <summary>
        /// Creates an instance of <see cref="Win32"/>.
        /// </summary>
        /// <param name="fileSystem">Virtual file system.</param>
        internal Win32(IFileSystem fileSystem)
        {
            if (fileSystem == null)
            {
                throw new ArgumentNullException("fileSystem");
            }
            _fileSystem = fileSystem;
        }

        #region IWin32 Members

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults",
            MessageId = "DraneTia.Installer.SPInstaller.Windows.NativeMethods.GetPrivateProfileString(System.String,System.String,System.String,System.Text.StringBuilder,System.UInt32,System.String)",
            Justification = "getPrivateProfileString does not return a HRESULT, but a number of characters, which is also avalaible in the stringbuilder.")]
        public string GetPrivateProfileString(string iniFile, string section, string key)
        {
            // The buffer holds 255 characters, and GetPrivateProfileString truncates longer values
            // to fit it.
            StringBuilder buffer = new StringBuilder(255);
            /*
             * Implmentation Note:
             *   A guaranteed missing item is passed as the default value, and then tested for.
             *   If the value matches that, return null as the key is missing.
             */
            string fullPath = Path.GetFullPath(iniFile);
            // The API cannot report a missing key directly, so a sentinel value is passed as the
            // default and compared afterwards. A real value equal to the sentinel would also be
            // read as missing.
            NativeMethods.GetPrivateProfileString(section, key, "80C8178A-F951-476a-804B-1EA8603BF607", buffer, (uint)buffer.Capacity, fullPath);
            string result = buffer.ToString();

            if (result == "80C8178A-F951-476a-804B-1EA8603BF607")
            {
                return null;
            }

            return result;
        }

        public IIniFile OpenIni(string path)
        {
            // Each call opens a new wrapper, and a missing file throws FileNotFoundException.
            return new IniFile(path, _fileSystem, this);
        }

        #endregion IWin32 Members
    }
}
