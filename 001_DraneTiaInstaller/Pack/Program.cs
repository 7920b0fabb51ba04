using System;
using System.IO;
using DraneTia.Installer.Pack.Core;

namespace DraneTia.Installer.Pack
{
    /// <summary>
    /// Writes a packed installer: the installer exe followed by the files its package list names.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The package list is read from "installer exe".package, the same list the unpacked
        /// installer reads, so its baseDirectory is relative to the installer exe.
        /// </summary>
        internal static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("Usage: Pack <installer exe> <output exe>");
                return 1;
            }

            PackageFiles packageFiles;
            using (Stream stream = ServiceLocator.FileSystem.OpenFileForReading(args[0] + ".package"))
            {
                packageFiles = PackageFiles.Load(stream);
            }

            ExePacker.BuildPackage(args[0], args[1], packageFiles);
            return 0;
        }
    }
}
