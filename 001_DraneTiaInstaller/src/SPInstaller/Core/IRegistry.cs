/*
 * Abstracts registry reads: open a subkey under the local machine hive, then walk child key names,
 * open nested subkeys and read values as untyped objects.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace DraneTia.Installer.SPInstaller.Core
{
    public interface IRegistry
    {
        IRegistryKey OpenLocalMachineSubkey(string name);
    }

    public interface IRegistryKey
    {
        string Name { get; }

        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        IEnumerable<string> GetSubkeyNames();

        IRegistryKey OpenSubkey(string name);

        object GetValue(string name);
    }
}
