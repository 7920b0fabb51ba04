/*
 * Serves package files straight from disk for an exe with no embedded data. The list comes from
 * the XML file named by appending ".package" to the exe path. Each listed path is resolved against
 * the exe's directory combined with the list's baseDirectory, the same root rule ExePacker uses
 * when packing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DraneTia.Installer.Pack.Core;
using DraneTia.Installer.Pack.Properties;

namespace DraneTia.Installer.Pack.FileAccess
{
    sealed class FileSystemFileAccessService : IFileAccessService
    {
        private string _exePath;
        private string _rootPath;
        private PackageFiles _packageFiles;

        /// <summary>
        /// A missing list file throws FileNotFoundException, an IOException, which
        /// FileAccessServiceFactory catches.
        /// </summary>
        public FileSystemFileAccessService(string exePath)
        {
            if (exePath == null)
            {
                throw new ArgumentNullException("exePath");
            }

            IFileSystem fileSystem = ServiceLocator.FileSystem;

            // Example: C:\app\setup.exe looks for C:\app\setup.exe.package.
            string packageFilesPath = exePath + ".package";
            if (!fileSystem.FileExists(packageFilesPath))
            {
                throw new FileNotFoundException(string.Format(CultureInfo.CurrentCulture, Resources.FileNotFound, packageFilesPath));
            }

            _exePath = exePath;
            _packageFiles = LoadPackageFiles(packageFilesPath);
            string exeFullPath = fileSystem.GetFullPath(_exePath);
            string exeDirectory = Path.GetDirectoryName(exeFullPath);
            // A null baseDirectory leaves the root at the exe directory.
            _rootPath = Path.Combine(exeDirectory, _packageFiles.RootPath ?? "");
        }

        public IList<FileInfoInternal> GetFiles()
        {
            IFileSystem fileSystem = ServiceLocator.FileSystem;

            List<FileInfoInternal> result = new List<FileInfoInternal>();
            foreach (PackageFile file in _packageFiles.Files)
            {
                string fullPath = GetFullPath(file.FilePath);
                if (!fileSystem.FileExists(fullPath))
                {
                    throw new FileNotFoundException(string.Format(CultureInfo.CurrentCulture, Resources.FileNotFound, fullPath));
                }

                // Size is read from disk. packagedSize and position are -1 and the id is a fresh
                // GUID on each call, since these only matter for embedded data.
                FileInfoInternal fileInfo = new FileInfoInternal(file.FilePath, fileSystem.GetFileSize(fullPath), file.OverwriteExistingFile, -1, -1, Guid.NewGuid());
                result.Add(fileInfo);
            }

            return result;
        }

        /// <summary>
        /// Opens the loose file as stored, with no decompression, unlike ExeFileAccessService.
        /// </summary>
        public Stream OpenFile(FileInfoInternal file)
        {
            string fullPath = GetFullPath(file.Path);
            return ServiceLocator.FileSystem.OpenFileForReading(fullPath);
        }

        private static PackageFiles LoadPackageFiles(string packageFile)
        {
            using (Stream stream = ServiceLocator.FileSystem.OpenFileForReading(packageFile))
            {
                return PackageFiles.Load(stream);
            }
        }

        private string GetFullPath(string file)
        {
            return Path.Combine(_rootPath, file);
        }
    }
}
