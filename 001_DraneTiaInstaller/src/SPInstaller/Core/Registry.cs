/*
 * Exposes the local machine registry through small wrapper objects that open subkeys, list subkey
 * names and read values.
 */
using System.Collections.Generic;
using Microsoft.Win32;

namespace DraneTia.Installer.SPInstaller.Core
{
	public sealed class Registry : IRegistry
	{
		public IRegistryKey OpenLocalMachineSubkey( string name )
		{
			return new RegistryKeyWrapper( Microsoft.Win32.Registry.LocalMachine.OpenSubKey( name ) );
		}

		private sealed class RegistryKeyWrapper : IRegistryKey
		{
			private RegistryKey _key;

			public RegistryKeyWrapper( RegistryKey key )
			{
				_key = key;
			}

			public string Name{ get { return _key.Name; } }

			public IEnumerable<string> GetSubkeyNames()
			{
				return _key.GetSubKeyNames();
			}

			public IRegistryKey OpenSubkey( string name )
			{
				RegistryKey subKey = _key.OpenSubKey( name );
				// A missing subkey gives null rather than a wrapper, so callers must check the
				// result before use.
				return subKey == null ? null : new RegistryKeyWrapper( subKey );
			}

			public object GetValue( string name )
			{
				return _key.GetValue( name );
			}
		}
	}
}
