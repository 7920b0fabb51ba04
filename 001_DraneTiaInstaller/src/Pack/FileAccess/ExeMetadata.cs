/*
 * Writes and reads the metadata trailer at the end of a packaged exe. The trailer holds the file
 * list as UTF-8 XML, its 16-byte MD5 checksum, the ASCII tag "pkg", and the XML length as a 4-byte
 * BitConverter integer. Reading starts at the end of the stream and walks backward through size,
 * tag, checksum and data. Each step relies on ReadBackward leaving the position at the start of
 * what it read. Running out of bytes, a wrong tag, a checksum mismatch and unparseable XML surface
 * as PackageException, and the caller's stream position is restored afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace DraneTia.Installer.Pack.FileAccess
{
    static class ExeMetadata
    {
        private const string _packedDataTag = "pkg";

        public static IList<FileInfoInternal> GetFileInfo(Stream exeData)
        {
            return DeserializeFileInfo(GetFileInfoData(exeData));
        }

        /// <summary>
        /// Runs the same reads and checks as GetFileInfo but skips parsing the XML.
        /// </summary>
        public static void ValidateFileInfo(Stream exeData)
        {
            GetFileInfoData(exeData);
        }

        public static void WriteFileInfo(Stream exeData, IList<FileInfoInternal> fileInfo)
        {
            // Only the XML bytes are hashed and counted; the tag and size fields lie outside the
            // checksum.
            byte[] data = SerializeFileInfo(fileInfo);
            using (MD5 md5 = MD5.Create())
            {
                byte[] checksum = md5.ComputeHash(data);
                byte[] dataSize = BitConverter.GetBytes(data.Length);
                byte[] dataTag = Encoding.ASCII.GetBytes(_packedDataTag);

                // Fields are written in the reverse of the order GetFileInfoData reads them.
                // Example: 500 bytes of XML give a 523-byte trailer (500 + 16 + 3 + 4). The size
                // fills the last 4 bytes, the tag the 3 before it, and the checksum starts 23
                // bytes from the end.
                exeData.Write(data, 0, data.Length);
                exeData.Write(checksum, 0, checksum.Length);
                exeData.Write(dataTag, 0, dataTag.Length);
                exeData.Write(dataSize, 0, dataSize.Length);
            }
        }

        private static byte[] GetFileInfoData(Stream exeData)
        {
            // Saved so the finally block puts the caller's position back whether reading succeeds
            // or fails.
            long position = exeData.Position;
            try
            {
                exeData.Seek(0, SeekOrigin.End);
                int metadataSize = ReadSize(exeData);

                ValidateMetadataTag(exeData);

                return ReadFileInfoData(exeData, metadataSize);
            }
            catch (InvalidOperationException e)
            {
                throw new PackageException("Could not read file info from package.\n" + e.Message, e);
            }
            finally
            {
                exeData.Position = position;
            }
        }

        private static int ReadSize(Stream exeData)
        {
            TracePosition(exeData, "metadata size");

            // BitConverter reads in the machine's byte order, matching how WriteFileInfo encoded
            // the size with BitConverter.GetBytes.
            return BitConverter.ToInt32(ReadBackward(exeData, sizeof(int)), 0);
        }

        private static void ValidateMetadataTag(Stream exeData)
        {
            try
            {
                TracePosition(exeData, "metadata tag");

                byte[] dataTagWhenPacked = Encoding.ASCII.GetBytes(_packedDataTag);
                byte[] dataTagFromAssembly = ReadBackward(exeData, dataTagWhenPacked.Length);
                // A mismatch throws PackageException, which FileAccessServiceFactory takes as a
                // sign the exe holds no package.
                if (!BytesEqual(dataTagFromAssembly, dataTagWhenPacked))
                {
                    Trace.TraceWarning(string.Format(CultureInfo.CurrentCulture, "Package metadata tag not found. Actual value at tag position: {0}", GetHexString(dataTagFromAssembly)));
                    throw new PackageException("Package metadata tag not found.");
                }
            }
            catch (InvalidOperationException e)
            {
                throw new PackageException("Could not read the package metadata tag.\n" + e.Message, e);
            }
        }

        private static byte[] ReadFileInfoData(Stream exeData, int length)
        {
            try
            {
                using (MD5 md5 = MD5.Create())
                {
                    // HashSize is in bits, so MD5's 128 gives 16 bytes, the checksum length
                    // WriteFileInfo wrote.
                    int byteSize = md5.HashSize / 8;

                    TracePosition(exeData, string.Format(CultureInfo.InvariantCulture, "file info checksum - {0} bytes", byteSize));
                    byte[] checksum = ReadBackward(exeData, byteSize);

                    TracePosition(exeData, string.Format(CultureInfo.InvariantCulture, "file info data - {0} bytes", length));
                    // length comes from the trailer itself; if it exceeds the bytes before the
                    // checksum, ReadBackward throws and this becomes a PackageException.
                    byte[] fileInfoData = ReadBackward(exeData, length);
                    byte[] computedChecksum = md5.ComputeHash(fileInfoData);
                    if (!BytesEqual(checksum, computedChecksum))
                    {
                        throw new PackageException(string.Format(CultureInfo.CurrentCulture, "Package metadata checksum mismatch. Expected {0}. Actual {1}.", GetHexString(checksum), GetHexString(computedChecksum)));
                    }

                    return fileInfoData;
                }
            }
            catch (InvalidOperationException e)
            {
                throw new PackageException("Could not read package metadata.\n" + e.Message, e);
            }
        }

        private static IList<FileInfoInternal> DeserializeFileInfo(byte[] data)
        {
            string text = Encoding.UTF8.GetString(data);
            Trace.TraceInformation("File Info:\n" + text + "\n");

            XDocument fileInfoDocument;
            try
            {
                fileInfoDocument = XDocument.Parse(text);
            }
            catch (Exception e)
            {
                throw new PackageException("Package metadata is invalid.\n" + e.Message, e);
            }

            try
            {
                List<FileInfoInternal> fileInfo = new List<FileInfoInternal>();
                // Elements are read in document order, which is the order the packer appended the
                // files.
                foreach (XElement file in fileInfoDocument.Root.Elements("file"))
                {
                    var path = file.Attribute("path").Value;
                    // XmlConvert parses the same invariant format XAttribute wrote in
                    // SerializeFileInfo; a malformed number, flag or GUID raises FormatException,
                    // rethrown below as PackageException.
                    long length = XmlConvert.ToInt64(file.Attribute("length").Value);
                    bool overwrite = XmlConvert.ToBoolean(file.Attribute("overwrite").Value);
                    long packagedSize = XmlConvert.ToInt64(file.Attribute("packagedSize").Value);
                    long position = XmlConvert.ToInt64(file.Attribute("position").Value);
                    Guid id = new Guid(file.Attribute("id").Value);
                    
                    fileInfo.Add(new FileInfoInternal(path, length, overwrite, packagedSize, position, id));
                }

                return fileInfo;
            }
            catch (FormatException e)
            {
                throw new PackageException("Package metadata is invalid.\n" + e.Message, e);
            }
        }

        private static byte[] SerializeFileInfo(IList<FileInfoInternal> fileInfo)
        {
            var fileInfoXml = new XDocument(new XElement("fileInfo"));
            foreach (var file in fileInfo)
            {
                fileInfoXml.Root.Add(new XElement("file",
                    new XAttribute("path", file.Path),
                    new XAttribute("length", file.Length),
                    new XAttribute("overwrite", file.OverwriteExistingFile),
                    new XAttribute("packagedSize", file.PackagedSize),
                    new XAttribute("position", file.Position),
                    new XAttribute("id", file.Id)));
            }

            // SaveOptions.None indents the XML; the checksum covers exactly these bytes, and the
            // reader parses the text, so the whitespace is harmless.
            string text = fileInfoXml.ToString(SaveOptions.None);
            return Encoding.UTF8.GetBytes(text);
        }

        /// <summary>
        /// Moves back length bytes, reads them, then moves back again, so the position ends at the
        /// start of the returned bytes and the next call reads the field before them. Throws
        /// InvalidOperationException when fewer than length bytes precede the position.
        /// </summary>
        private static byte[] ReadBackward(Stream exeData, int length)
        {
            if (exeData.Position < length)
            {
                throw new InvalidOperationException("End of file reached.");
            }

            exeData.Seek(-length, SeekOrigin.Current);
            byte[] data = new byte[length];

            exeData.Read(data, 0, length);
            exeData.Seek(-length, SeekOrigin.Current);
            return data;
        }

        private static bool BytesEqual(byte[] data1, byte[] data2)
        {
            // Arrays of different lengths are unequal; otherwise the bytes are compared one by
            // one.
            if (data1.Length != data2.Length)
            {
                return false;
            }

            for (int i = 0; i < data1.Length; i++)
            {
                if (data1[i] != data2[i])
                {
                    return false;
                }
            }

            return true;
        }

        private static string GetHexString(byte[] data)
        {
            // Capacity is two hex digits per byte, plus one dot per 8 bytes, plus one. A 16-byte
            // checksum prints as 16 hex digits, a dot, then 16 more.
            StringBuilder builder = new StringBuilder((data.Length * 2) + (data.Length / 8) + 1);
            for (int i = 0; i < data.Length; i++)
            {
                if ((i > 0) && (i % 8 == 0))
                {
                    builder.Append('.');
                }

                builder.Append(data[i].ToString("x2", CultureInfo.InvariantCulture));
            }

            return builder.ToString();
        }

        private static void TracePosition(Stream exeData, string logIdentification)
        {
            Trace.TraceInformation(string.Format(CultureInfo.InvariantCulture, "position {0}: {1}\n", exeData.Position, logIdentification));
        }
    }
}
