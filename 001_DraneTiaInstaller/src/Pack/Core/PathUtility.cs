/*
 * Replaces alternate directory separators with the primary one, so 'a/b' and 'a\b' compare equal
 * on Windows.
 */
using System;
using System.IO;

namespace DraneTia.Installer.Pack.Core
{
    static class PathUtility
    {
        public static string NormalizePath(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }

            return path.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
        }
    }
}
