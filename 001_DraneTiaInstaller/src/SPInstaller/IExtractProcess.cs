/*
 * Extracts the contents into the given target path.
 */
namespace DraneTia.Installer.SPInstaller
{
    internal interface IExtractProcess
    {
        void Extract(string targetPath);
    }
}
