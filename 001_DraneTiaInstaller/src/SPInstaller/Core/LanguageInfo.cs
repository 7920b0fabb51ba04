using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DraneTia.Installer.SPInstaller.Core
{
    /// <summary>
    /// Provides information about languages supported by DraneTia.
    /// </summary>
    internal static class LanguageInfo
    {
        /// <summary>
        /// Only folders named by these codes are looked for when detecting installed languages; a
        /// new code must also exist as a folder name in an installation.
        /// </summary>
        private static string[] _languages = new[]
        {
            "nl", // Dutch
            "de", // German
            "uk", // English UK
            "fr"  // French
        };

        /// <summary>
        /// Gets the list of languages supported by DraneTia.
        /// </summary>
        /// <value>A collection of strings representing the two - letter language code for each supported language.</value>
        public static IEnumerable<string> Languages
        {
            get { return _languages; }
        }

        /// <summary>
        /// Returns the full path to a language directory inside an installation directory.
        /// </summary>
        /// <param name="installRoot">The installation root directory.</param>
        /// <param name="language">The language name.</param>
        public static string GetLanguagePath(string installRoot, string language)
        {
            if (installRoot == null)
            {
                throw new ArgumentNullException("installRoot");
            }
            if (language == null)
            {
                throw new ArgumentNullException("language");
            }
            return Path.Combine(installRoot, language);
        }

        /// <summary>
        /// Returns whether the directory is a language directory
        /// </summary>
        /// <param name="relativePath">The path relative to an installation root.</param>
        /// <returns>True if the directory is a language directory, otherwise false.</returns>
        public static bool IsLanguageDirectory(string relativePath)
        {
            var dirName = GetRootName(relativePath);
            // The match ignores case, so "DE\file" and "de/file" both count as the German folder.
            return _languages.Contains(dirName, StringComparer.OrdinalIgnoreCase);
        }

        private static string GetRootName(string relativePath)
        {
            // Splitting into at most two parts keeps only the first segment; a path with no
            // separator returns itself whole, and an empty path returns an empty name.
            return relativePath.Split(new[] {Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar}, 2)[0];
        }
    }
}
