/*
 * Checks the Pack tool and the installer's two package readers against each other. PackInstaller
 * runs Pack on the built installer, which reads the list beside it; the tests then read the packed
 * exe with ExeFileAccessService, compare it with FileSystemFileAccessService on the unpacked
 * installer, and flip single bytes in the packed file to see that damage is reported as
 * PackageException. Package list parsing and stream copying are checked on their own as well.
 */
extern alias packtool;

using System;
using System.IO;
using System.Linq;
using System.Text;
using DraneTia.Installer.Pack;
using DraneTia.Installer.Pack.Core;
using DraneTia.Installer.Pack.FileAccess;
using Xunit;

namespace DraneTia.Installer.SPInstaller.Tests
{
    /// <summary>
    /// The Pack tool appends the service pack to the installer exe; the installer reads it back.
    /// </summary>
    public class PackTests
    {
        private static readonly string Installer = Path.Combine(Sandbox.BaseDirectory, "SPInstaller.exe");

        private static string PackInstaller()
        {
            string packed = Path.Combine(Sandbox.NewFolder(), "SPInstaller.exe");
            // The extern alias picks the Pack tool's Program out of its own assembly; Main returns
            // 0 once the packed exe is written.
            Assert.Equal(0, packtool::DraneTia.Installer.Pack.Program.Main(new[] { Installer, packed }));
            return packed;
        }

        [Fact]
        public void PackedExe_HoldsEveryListedFile()
        {
            // Reads the files named in the package list beside the unpacked installer, giving the
            // expected list.
            var listed = new FileSystemFileAccessService(Installer);
            var packed = new ExeFileAccessService(PackInstaller());

            packed.ValidatePackagedExe();
            var packedFiles = packed.GetFiles();
            // Both readers must give the same files in the same order, with the same lengths and
            // overwrite flags.
            Assert.Equal(listed.GetFiles().Select(f => f.Path + " " + f.Length + " " + f.OverwriteExistingFile), packedFiles.Select(f => f.Path + " " + f.Length + " " + f.OverwriteExistingFile));
            // At least one file is packed with overwrite turned off, so that flag survives
            // packing.
            Assert.Contains(packedFiles, f => !f.OverwriteExistingFile);
            foreach (var file in packedFiles)
            {
                using (var stream = packed.OpenFile(file))
                using (var bytes = new MemoryStream())
                {
                    stream.CopyTo(bytes);
                    // Each packed file's bytes equal the file it came from under the base
                    // directory.
                    Assert.Equal(File.ReadAllBytes(Path.Combine(Sandbox.BaseDirectory, file.Path)), bytes.ToArray());
                }
            }
        }

        [Fact]
        public void CopyStream_GoesOnAfterAShortRead()
        {
            byte[] exe = File.ReadAllBytes(Installer);
            using (var output = new MemoryStream())
            {
                // A short read returns fewer bytes than asked; the copy must keep reading until
                // the end, so the output equals the whole exe.
                StreamUtility.CopyStream(new ShortReadStream(new MemoryStream(exe)), output);
                Assert.Equal(exe, output.ToArray());
            }
        }

        [Fact]
        public void UnpackedExe_IsNoPackage()
        {
            // The plain installer has nothing appended, so validation throws PackageException.
            Assert.Throws<PackageException>(() => new ExeFileAccessService(Installer).ValidatePackagedExe());
        }

        [Fact]
        public void ChangedIndex_FailsTheChecksum()
        {
            string packed = PackInstaller();
            // The index ends just before its checksum, tag and size: 16 + 3 + 4 bytes.
            ChangeByte(packed, new System.IO.FileInfo(packed).Length - 24);

            Assert.Throws<PackageException>(() => new ExeFileAccessService(packed).GetFiles());
        }

        [Fact]
        public void FileIdNotMatchingItsEntry_IsAPackageError()
        {
            string packed = PackInstaller();
            var service = new ExeFileAccessService(packed);
            var file = service.GetFiles().First();
            // Changes the byte at the entry's Position, so what OpenFile finds there no longer
            // matches the entry.
            ChangeByte(packed, file.Position);

            Assert.Throws<PackageException>(() => service.OpenFile(file));
        }

        [Theory]
        [InlineData("<package />")]
        [InlineData("<package><files><file /></files></package>")]
        [InlineData("<package><files><file path='a' overwrite='yes' /></files></package>")]
        public void InvalidPackageList_IsAnArgumentError(string xml)
        {
            // Rows: no files element, a file with no path, and an overwrite value that is not a
            // boolean; each is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => PackageFiles.Load(new MemoryStream(Encoding.UTF8.GetBytes(xml))));
        }

        [Fact]
        public void ListedFileThatDoesNotExist_IsNotFound()
        {
            string exe = Path.Combine(Sandbox.NewFolder(), "SPInstaller.exe");
            File.Copy(Installer, exe);
            File.WriteAllText(exe + ".package", "<package><files><file path='sp/missing.txt' /></files></package>");

            // The list is read when GetFiles is called, and a listed file that is missing throws
            // FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => new FileSystemFileAccessService(exe).GetFiles());
        }

        private static void ChangeByte(string path, long position)
        {
            using (var stream = new FileStream(path, FileMode.Open))
            {
                stream.Position = position;
                int value = stream.ReadByte();
                stream.Position = position;
                // XOR with 0xFF flips every bit, so the written byte always differs from the old
                // one.
                stream.WriteByte((byte)(value ^ 0xFF));
            }
        }
    }
}
