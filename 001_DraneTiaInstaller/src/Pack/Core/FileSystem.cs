/*
 * Passes each IFileSystem call to the matching System.IO member, with no checks or path handling
 * of its own.
 */
using System.IO;

namespace DraneTia.Installer.Pack.Core
{
    /// <summary>
    /// The Pack code's file and directory operations on the real file system.
    /// </summary>
    sealed class FileSystem : IFileSystem
    {
        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// Other processes may keep reading the file while it is open but cannot write to it; a
        /// missing file throws FileNotFoundException.
        /// </summary>
        public Stream OpenFileForReading(string path)
        {
            return new FileStream(path, FileMode.Open, System.IO.FileAccess.Read, FileShare.Read);
        }

        /// <summary>
        /// FileMode.Create empties a file that already exists, and FileShare.None keeps every other
        /// open out until the stream is disposed.
        /// </summary>
        public Stream CreateFile(string path)
        {
            return new FileStream(path, FileMode.Create, System.IO.FileAccess.ReadWrite, FileShare.None);
        }

        public string GetFullPath(string path)
        {
            return Path.GetFullPath(path);
        }

        /// <summary>
        /// FileInfo.Length throws FileNotFoundException when the path does not exist.
        /// </summary>
        public long GetFileSize(string path)
        {
            return new System.IO.FileInfo(path).Length;
        }

        public string GetTempPath()
        {
            return Path.GetTempPath();
        }

        public void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Recursive delete: the folder's files and subfolders go with it.
        /// </summary>
        public void DeleteDirectoryAndContents(string path)
        {
            Directory.Delete(path, true);
        }
    }
}
