/*
 * Public description of one packaged file, with the path normalized to the platform separator so
 * that lookups in Package can compare it directly.
 */
using System;
using System.IO;
using DraneTia.Installer.Pack.Core;

namespace DraneTia.Installer.Pack
{
    [Serializable]
    public class FileInfo
    {
        public FileInfo(string path, long length, bool overwriteExistingFile)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }

            Path = PathUtility.NormalizePath(path);
            Length = length;
            OverwriteExistingFile = overwriteExistingFile;
        }

        public string Path { get; private set; }
        /// <summary>
        /// System.IO.Path is written out because the Path property hides the Path class inside this
        /// type.
        /// </summary>
        public string FileName { get { return System.IO.Path.GetFileName(Path); } }
        public bool OverwriteExistingFile { get; private set; }
        public long Length { get; private set; }
    }
}
