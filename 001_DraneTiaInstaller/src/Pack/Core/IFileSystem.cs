/*
 * Abstracts file and directory operations, including opening, creating, sizing, temp-path lookup
 * and recursive deletion, so callers can work with paths without touching the disk directly.
 */
using System.IO;

namespace DraneTia.Installer.Pack.Core
{
    internal interface IFileSystem
    {
        bool FileExists(string path);

        bool DirectoryExists(string path);

        Stream OpenFileForReading(string path);

        Stream CreateFile(string path);

        string GetFullPath(string path);

        long GetFileSize(string path);

        string GetTempPath();

        void CreateDirectory(string path);

        void DeleteDirectoryAndContents(string path);
    }
}
