/*
 * Builds a packaged exe by writing the source exe, then each listed file, then a metadata trailer
 * into one output stream. Each appended file is a 16-byte GUID followed by its gzip-compressed
 * bytes. The file's offset, sizes and GUID go into a list that ExeMetadata.WriteFileInfo records
 * in the trailer. The order matters: offsets are taken from the output while writing, and the
 * trailer is found by reading backward from the end of the file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DraneTia.Installer.Pack.Core;
using DraneTia.Installer.Pack.FileAccess;
using DraneTia.Installer.Pack.Properties;
using Ionic.Zlib;

namespace DraneTia.Installer.Pack
{
    static class ExePacker
    {
        public static void BuildPackage(string sourcePath, string outputPath, PackageFiles packageFiles)
        {
            IFileSystem fileSystem = ServiceLocator.FileSystem;

            if (sourcePath == null)
            {
                throw new ArgumentNullException("sourcePath");
            }

            if (outputPath == null)
            {
                throw new ArgumentNullException("outputPath");
            }

            if (packageFiles == null)
            {
                throw new ArgumentNullException("packageFiles");
            }

            // Both paths are resolved before any check, and AppendAllFiles takes the exe directory
            // from the resolved source path.
            sourcePath = fileSystem.GetFullPath(sourcePath);
            outputPath = fileSystem.GetFullPath(outputPath);

            if (!fileSystem.FileExists(sourcePath))
            {
                throw new FileNotFoundException(string.Format(CultureInfo.CurrentCulture, Resources.FileNotFound, sourcePath));
            }

            // A missing root directory or package file throws inside this block, after the output
            // has been created and partly written.
            using (Stream output = fileSystem.CreateFile(outputPath))
            {
                CopyExe(sourcePath, output);
                var fileInfo = AppendAllFiles(sourcePath, packageFiles, output);
                AppendFileInfo(fileInfo, output);
            }
        }

        private static void CopyExe(string sourcePath, Stream output)
        {
            using (Stream sourceStream = ServiceLocator.FileSystem.OpenFileForReading(sourcePath))
            {
                StreamUtility.CopyStream(sourceStream, output);
            }
        }

        private static IList<FileInfoInternal> AppendAllFiles(string sourcePath, PackageFiles packageFiles, Stream output)
        {
            List<FileInfoInternal> fileInfo = new List<FileInfoInternal>();

            IFileSystem fileSystem = ServiceLocator.FileSystem;

            // the path specified in the package file is relative to the exe.
            string exePath = Path.GetDirectoryName(sourcePath); // the exe's parent directory is in the sourcePath, so use it.
            // Example: exe C:\build\setup.exe with RootPath "payload" gives C:\build\payload; an
            // absolute RootPath replaces the exe directory, as Path.Combine does.
            string rootPath = Path.Combine(exePath, packageFiles.RootPath ?? ""); // the package root path may be null, in which case it is the same as the exe directory.

            if (!fileSystem.DirectoryExists(rootPath))
            {
                throw new DirectoryNotFoundException(string.Format(CultureInfo.CurrentCulture, Resources.DirectoryNotFound, rootPath));
            }

            foreach (PackageFile file in packageFiles.Files)
            {
                string filePath = Path.Combine(rootPath, file.FilePath);

                if (!fileSystem.FileExists(filePath))
                {
                    throw new FileNotFoundException(string.Format(CultureInfo.CurrentCulture, Resources.FileNotFound, filePath));
                }

                var packageFile = AppendFile(file, filePath, output);
                fileInfo.Add(packageFile);
            }

            return fileInfo;
        }

        private static FileInfoInternal AppendFile(PackageFile file, string fullPath, Stream output)
        {
            using (Stream fileStream = ServiceLocator.FileSystem.OpenFileForReading(fullPath))
            {
                Guid id = Guid.NewGuid();
                // This is the offset of the GUID, not of the compressed data, because the reader
                // seeks here and checks the GUID before decompressing.
                long position = output.Position;

                byte[] idData = id.ToByteArray();
                output.Write(idData, 0, idData.Length);

                long packagedSize = WriteData(output, fileStream);
                // Length is the uncompressed source size; packagedSize counts only the gzip bytes,
                // not the 16-byte id.
                return new FileInfoInternal(file.FilePath, fileStream.Length, file.OverwriteExistingFile, packagedSize, position, id);
            }
        }

        private static long WriteData(Stream output, Stream fileStream)
        {
            long position = output.Position;

            // leaveOpen is true, so disposing the gzip stream flushes its last block without
            // closing output, which later files and the trailer still need.
            using (Stream gzip = new GZipStream(output, CompressionMode.Compress, true))
            {
                StreamUtility.CopyStream(fileStream, gzip);
            }

            // Measured after the gzip stream is disposed so the flushed tail counts; 10,000 before
            // and 10,850 after gives 850.
            return output.Position - position;
        }

        private static void AppendFileInfo(IList<FileInfoInternal> fileInfo, Stream output)
        {
            ExeMetadata.WriteFileInfo(output, fileInfo);
        }
    }
}
