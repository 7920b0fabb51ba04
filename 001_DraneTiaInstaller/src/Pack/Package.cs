/*
 * Public entry point for reading packaged files. It lists files and opens them by path through
 * whichever IFileAccessService ServiceLocator supplies, so callers need not know whether data is
 * embedded or on disk. The list is fetched once and kept in a static field.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using DraneTia.Installer.Pack.Core;
using DraneTia.Installer.Pack.Properties;

namespace DraneTia.Installer.Pack
{
    static class Package
    {
        static List<FileInfo> _files;

        // [s] Use a method here due to the work involved - specifically converting
        // between collections - so that the user understands the potential cost of
        // this call.
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public static IList<FileInfo> GetFiles()
        {
            // Later calls return the same cached list without asking the service again, even if
            // ServiceLocator's service is replaced.
            if (_files == null)
            {
                var internalFiles = ServiceLocator.FileAccessService.GetFiles();
                _files = new List<FileInfo>(internalFiles.Count);
                foreach (var item in internalFiles)
                {
                    _files.Add(item);
                }
            }
            return _files;
        }

        public static Stream OpenFile(string path)
        {
            FileInfoInternal file = GetFileInfo(path);

            try
            {
                return ServiceLocator.FileAccessService.OpenFile(file);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private static FileInfoInternal GetFileInfo(string path)
        {
            try
            {
                // Both sides are normalized, so 'bin/App.dll' becomes 'bin\App.dll' on Windows and
                // matches a stored 'BIN\app.dll' under the ordinal case-insensitive comparison;
                // the first match wins.
                string searchPath = PathUtility.NormalizePath(path);
                var files = GetFiles();

                FileInfo match;
                try
                {
                    // [s] Case doesn't matter.
                    match = files.First(i => i.Path.Equals(searchPath, StringComparison.OrdinalIgnoreCase));
                }
                catch (InvalidOperationException)
                {
                    // First throws InvalidOperationException when nothing matches; this turns it
                    // into FileNotFoundException naming the path as the caller gave it.
                    throw new FileNotFoundException(string.Format(CultureInfo.CurrentCulture, Resources.FileNotFound, path));
                }

                return match as FileInfoInternal;
            }
            catch (FileNotFoundException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
