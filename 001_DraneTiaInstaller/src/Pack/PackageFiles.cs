/*
 * Parses the XML package list used by both the packer and the loose-file service. Only the root's
 * files child is read: its optional baseDirectory becomes RootPath, and each file child supplies a
 * path and an optional overwrite flag. Malformed input raises ArgumentException built from
 * resource text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using DraneTia.Installer.Pack.Properties;

namespace DraneTia.Installer.Pack
{
    sealed class PackageFiles
    {
        public PackageFiles()
        {
            this.Files = new List<PackageFile>();
        }

        public string RootPath { get; set; }
        public IList<PackageFile> Files { get; private set; }

        public static PackageFiles Load(Stream stream)
        {
            PackageFiles result = new PackageFiles();
            XElement filesNode = LoadXDocument(stream).Root.Element("files");
            if (filesNode == null)
            {
                throw new ArgumentException(Resources.InvalidPackageData + " " + string.Format(CultureInfo.CurrentCulture, Resources.ElementName, "files"));
            }

            XAttribute path = filesNode.Attribute("baseDirectory");
            if (path != null)
            {
                result.RootPath = path.Value;
            }

            foreach (XElement fileNode in filesNode.Elements("file"))
            {
                XAttribute filePath = fileNode.Attribute("path");
                XAttribute overwriteNode = fileNode.Attribute("overwrite");
                // Overwrite defaults to true when the attribute is absent.
                bool overwrite = true;

                if (filePath == null)
                {
                    throw new ArgumentException(Resources.InvalidPackageData + " " + string.Format(CultureInfo.CurrentCulture, Resources.ElementName, "file"));
                }

                if (overwriteNode != null)
                {
                    try
                    {
                        // XmlConvert accepts only true, false, 1 or 0, so "True" is rejected as
                        // invalid.
                        overwrite = XmlConvert.ToBoolean(overwriteNode.Value);
                    }
                    catch (FormatException)
                    {
                        throw new ArgumentException(Resources.InvalidPackageData + " " + string.Format(CultureInfo.CurrentCulture, Resources.ElementName, "overwrite"));
                    }
                }

                // Paths are stored as written; FileInfo normalizes separators later.
                result.Files.Add(new PackageFile { FilePath = filePath.Value, OverwriteExistingFile = overwrite });
            }

            return result;
        }

        private static XDocument LoadXDocument(Stream stream)
        {
            // Disposing the reader also closes the stream passed in.
            using (StreamReader reader = new StreamReader(stream))
            {
                return XDocument.Load(reader);
            }
        }
    }
}
