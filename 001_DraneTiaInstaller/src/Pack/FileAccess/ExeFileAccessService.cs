/*
 * Reads files embedded in a packaged exe. Each call opens its own read stream on the exe. The
 * metadata calls close that stream before returning, while OpenFile hands it to the returned
 * decompressing stream. OpenFile seeks to the offset recorded for the file and checks the 16-byte
 * GUID the packer wrote there. It then decompresses the gzip data that follows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using DraneTia.Installer.Pack.Core;
using DraneTia.Installer.Pack.Properties;
using Ionic.Zlib;

namespace DraneTia.Installer.Pack.FileAccess
{
    sealed class ExeFileAccessService : IFileAccessService
    {
        private string _exePath;

        /// <summary>
        /// Rejects null or empty paths and missing files with exceptions that are not
        /// PackageException.
        /// </summary>
        public ExeFileAccessService(string exePath)
        {
            if (string.IsNullOrEmpty(exePath))
            {
                throw new ArgumentNullException("exePath");
            }

            if (!ServiceLocator.FileSystem.FileExists(exePath))
            {
                throw new FileNotFoundException("The exe file is not found.", exePath);
            }

            _exePath = exePath;
        }

        /// <summary>
        /// Throws PackageException when the trailer's size, tag or checksum does not check out;
        /// FileAccessServiceFactory relies on that to detect an unpackaged exe.
        /// </summary>
        public void ValidatePackagedExe()
        {
            using (Stream exeData = OpenExeStream())
            {
                ExeMetadata.ValidateFileInfo(exeData);
            }
        }

        public IList<FileInfoInternal> GetFiles()
        {
            using (Stream exeData = OpenExeStream())
            {
                return ExeMetadata.GetFileInfo(exeData);
            }
        }

        public Stream OpenFile(FileInfoInternal file)
        {
            string message = string.Format(CultureInfo.InvariantCulture, "Opening file from package: {0} ({1} bytes)", file.Path, file.Length);
            Trace.TraceInformation(message);

            Stream exeStream = OpenExeStream();

            // If the seek or id check fails, the stream is closed here, because no returned
            // wrapper exists yet to own it.
            try
            {
                exeStream.Seek(file.Position, SeekOrigin.Begin);
                ValidateFileId(file, exeStream);
            }
            catch
            {
                exeStream.Dispose();
                throw;
            }

            TracePosition(exeStream, "open gzip stream");
            // leaveOpen is false, so disposing the returned stream also closes the exe stream.
            return new GZipStream(exeStream, CompressionMode.Decompress, false);
        }

        private static void ValidateFileId(FileInfoInternal file, Stream exeStream)
        {
            TracePosition(exeStream, "validate file id");
            byte[] data = new byte[16];
            exeStream.Read(data, 0, 16);
            Guid id = new Guid(data);

            // A mismatch means the recorded offset does not point at this file's data; the detail
            // goes to the trace, and a generic resource message is thrown.
            if (id != file.Id)
            {
                string error = string.Format(CultureInfo.InvariantCulture, "Invalid file id. Expected {0}. Actual {1}.", file.Id, id);
                Trace.TraceError(error);

                throw new PackageException(Resources.InvalidPackageMetadata);
            }
        }

        private Stream OpenExeStream()
        {
            return ServiceLocator.FileSystem.OpenFileForReading(_exePath);
        }

        private static void TracePosition(Stream exeData, string logIdentification)
        {
            Trace.TraceInformation(string.Format(CultureInfo.InvariantCulture, "position {0}: {1}\n", exeData.Position, logIdentification));
        }
    }
}
