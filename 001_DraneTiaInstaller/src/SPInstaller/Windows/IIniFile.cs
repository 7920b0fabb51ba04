/*
 * Reads one string setting by section and key from an opened INI file.
 */
using System;

namespace DraneTia.Installer.SPInstaller.Windows
{
    internal interface IIniFile
    {
        String ReadSetting(string section, string key);
    }
}
