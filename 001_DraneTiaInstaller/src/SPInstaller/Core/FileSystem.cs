/*
 * Maps the file system interface onto System.IO calls and the installer package, giving one
 * replaceable point for file checks, file opening and version lookup.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using DraneTia.Installer.Pack;
using DraneTia.Installer.SPInstaller.Properties;

namespace DraneTia.Installer.SPInstaller.Core
{
    /// <summary>
    /// Provides access to the file system.
    /// </summary>
    public sealed class FileSystem : IFileSystem
    {
        #region IFileSystem Members

        public Stream OpenFileExclusive(string path)
        {
            // FileShare.None makes the open fail with an IOException while any other handle holds
            // the file, which the in-use check in InstalledApplications relies on.
            return new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
        }

        public Stream CreateOrOverwriteFile(string path)
        {
            // FileMode.Create truncates an existing file to zero length before writing.
            return new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
        }

        public void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public Stream OpenPackageFile(string path)
        {
            return Package.OpenFile(path);
        }

        public IList<Pack.FileInfo> GetPackageFiles()
        {
            return Package.GetFiles();
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public ApplicationVersion GetFileVersion(string path)
        {
            // The version comes from the file's embedded version resource and is converted to
            // ApplicationVersion.
            return ApplicationVersion.FromFileVersion(FileVersionInfo.GetVersionInfo(path));
        }

        public string GetFullPath(string path)
        {
            return Path.GetFullPath(path);
        }

        public bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        #endregion
    }
}
