/*
 * Picks the file source for the running program: files embedded in its own exe if the trailer
 * validates, otherwise loose files listed in an "<exe>.package" file beside it.
 */
using System;
using System.IO;
using System.Reflection;

namespace DraneTia.Installer.Pack.FileAccess
{
    sealed class FileAccessServiceFactory : IFileAccessServiceFactory
    {
        public IFileAccessService Create()
        {
            // find the package info in the exe

            string exePath = GetExePath();

            try
            {
                var exeFileAccess = new ExeFileAccessService(exePath);
                exeFileAccess.ValidatePackagedExe();
                return exeFileAccess;
            }
            catch (PackageException packageException)
            {
                // not packaged - use file system files

                try
                {
                    // Any PackageException from validation falls back here. If the .package file
                    // is also missing, the original package error is rethrown so that it explains
                    // the failure.
                    return new FileSystemFileAccessService(exePath);
                }
                catch (IOException)
                {
                    throw new PackageException(packageException.Message, packageException);
                }
            }
        }

        private static string GetExePath()
        {
            Uri installPackageUri = new Uri(Assembly.GetEntryAssembly().CodeBase);
            return installPackageUri.LocalPath;
        }
    }
}
