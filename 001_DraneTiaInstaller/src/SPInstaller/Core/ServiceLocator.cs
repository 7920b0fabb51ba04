/*
 * Hands out one shared instance per service interface. Each instance is created on first request
 * and kept in a dictionary keyed by the interface type. Services that need other services get them
 * through these same properties, so Installer, for example, reuses the shared FileSystem and
 * Dialogs. RegisterInstance replaces an entry, and Reset clears all entries so the next request
 * builds fresh instances.
 */
using System;
using System.Collections.Generic;
using DraneTia.Installer.SPInstaller.Windows;

namespace DraneTia.Installer.SPInstaller.Core
{
	internal static class ServiceLocator
	{
		private static readonly object _instancesLock = new object();
		private static Dictionary<Type, object> _instances = new Dictionary<Type, object>();

		public static IFileSystem FileSystem
		{
			get { return Resolve( () => (IFileSystem) new FileSystem() ); }
		}

		public static IWin32 Win32
		{
			get { return Resolve( () => (IWin32) new Windows.Win32( FileSystem ) ); }
		}

		public static IInstalledApplications InstalledApplications
		{
			get
			{
				return Resolve( () => (IInstalledApplications) new InstalledApplications( Registry, FileSystem, new ServiceControllerFactory() ) );
			}
		}

		public static IRegistry Registry
		{
			get { return Resolve( () => (IRegistry) new Registry() ); }
		}

		public static IInstaller Installer
		{
			get { return Resolve( () => (IInstaller) new InstallerImpl( FileSystem, Dialogs ) ); }
		}

		public static IExtractProcess ExtractProcess
		{
			get { return Resolve( () => (IExtractProcess) new ExtractProcess( Installer, Dialogs, FileSystem ) ); }
		}

		public static IDialogs Dialogs
		{
			get { return Resolve( () => (IDialogs) new Dialogs() ); }
		}

		public static IAvSystemInfo AvSystemInfo
		{
			get { return Resolve( () => (IAvSystemInfo) new AvSystemInfo( FileSystem, Win32 ) ); }
		}

		internal static void RegisterInstance( Type serviceType, object instance )
		{
			lock ( _instancesLock )
			{
				// The key must be the same interface type the property resolves, such as
				// typeof(IFileSystem), or the entry is never found.
				_instances[serviceType] = instance;
			}
		}

		internal static void Reset()
		{
			lock ( _instancesLock )
			{
				_instances.Clear();
			}
		}

		private static T Resolve<T>( Func<T> create )
		{
			object instance;
			// The dictionary is read under the lock too, since a read during another thread's
			// write is not safe.
			lock ( _instancesLock )
			{
				if ( !_instances.TryGetValue( typeof( T ), out instance ) )
				{
					// Factories call other properties that take this lock again on the same
					// thread. This works because Monitor locks are reentrant.
					instance = create();
					_instances[typeof( T )] = instance;
				}
			}

			return (T) instance;
		}
	}
}
