/*
 * Gives the installer both the package's files, opened or listed as Pack.FileInfo, and the target
 * disk: exclusive or overwriting streams, directory creation, existence checks and reading a
 * file's ApplicationVersion.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using DraneTia.Installer.Pack;

namespace DraneTia.Installer.SPInstaller.Core
{
    public interface IFileSystem
    {
        Stream OpenPackageFile(string path);

        /// <summary>
        /// CA1024 is suppressed so the listing stays a method call rather than a property.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        IList<Pack.FileInfo> GetPackageFiles();

        bool FileExists(string path);

        Stream OpenFileExclusive(string path);

        Stream CreateOrOverwriteFile(string path);

        void CreateDirectory(string path);

        ApplicationVersion GetFileVersion(string path);

        string GetFullPath(string path);

        bool DirectoryExists(string path);
    }
}
