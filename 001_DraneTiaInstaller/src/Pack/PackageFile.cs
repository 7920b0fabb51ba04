/*
 * One entry from the package list: relative path and overwrite flag.
 */
namespace DraneTia.Installer.Pack
{
    sealed class PackageFile
    {
        public string FilePath { get; set; }
        public bool OverwriteExistingFile { get; set; }
    }
}
