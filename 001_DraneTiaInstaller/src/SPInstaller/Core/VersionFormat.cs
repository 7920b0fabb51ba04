/*
 * Names three version formats: Version, All and ServicePack.
 */
namespace DraneTia.Installer.SPInstaller.Core
{
    public enum VersionFormat
    {
        Version, All, ServicePack
    }
}
