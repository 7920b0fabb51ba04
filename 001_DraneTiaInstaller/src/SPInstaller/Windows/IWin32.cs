/*
 * Reads INI values by file, section and key, or opens an INI file for repeated reads.
 */
namespace DraneTia.Installer.SPInstaller.Windows
{
    internal interface IWin32
    {
        string GetPrivateProfileString(string iniFile, string section, string key);

        IIniFile OpenIni(string path);
    }
}
