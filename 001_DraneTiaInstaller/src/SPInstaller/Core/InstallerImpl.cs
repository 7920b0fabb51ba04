/*
 * Copies the service-pack files stored under the package's "sp" folder into a target folder. It
 * has two modes that share one copy routine and differ only in two callbacks. Install skips
 * language folders that are not already present and complete in the target, and it overwrites
 * files without asking. Extract creates every folder and asks the user before replacing an
 * existing file. Files are copied folder by folder, with ProgressChanged raised after each file
 * and InstallationComplete after the last; an IOException is rethrown as InstallerException.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DraneTia.Installer.Pack;
using DraneTia.Installer.SPInstaller.Properties;
using File = System.IO.File;
using FileInfo = DraneTia.Installer.Pack.FileInfo;

namespace DraneTia.Installer.SPInstaller.Core
{
	[SuppressMessage( "Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix" )]
	[SuppressMessage( "Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId="Impl" )]
	public sealed class InstallerImpl : IInstaller
	{
		/// <summary>
		/// Package paths are matched against this prefix, and its length is cut off to get each
		/// file's folder relative to the target.
		/// </summary>
		private static readonly string _packageFolder = "sp" + Path.DirectorySeparatorChar;
		private IFileSystem _fileSystem;
		private IDialogs _dialogs;

		public InstallerImpl( IFileSystem fileSystem, IDialogs dialogs )
		{
			if ( fileSystem == null ) throw new ArgumentNullException( "fileSystem" );
			if ( dialogs == null ) throw new ArgumentNullException( "dialogs" );

			_fileSystem = fileSystem;
			_dialogs = dialogs;
		}

		public event EventHandler<ProgressEventArgs> ProgressChanged;
		public event EventHandler InstallationComplete;

		public void Install( string targetPath )
		{
			if ( targetPath == null ) throw new ArgumentNullException( "targetPath" );

			CopyAllServicePackFiles( targetPath, SkipNotExistingLanguageDirectory, OverwriteExistingFile );
		}

		public void Extract( string targetPath )
		{
			if ( targetPath == null ) throw new ArgumentNullException( "targetPath" );

			CopyAllServicePackFiles( targetPath, CreateDirectory, AskBeforeOverwritingFile );
		}

		private bool OverwriteExistingFile( string path )
		{
			return true;
		}

		private bool AskBeforeOverwritingFile( string path )
		{
			if ( !_fileSystem.FileExists( path ) ) return true;
			return _dialogs.ShowMessage( String.Format( CultureInfo.CurrentCulture, Resources.DialogOverwriteFile, path), MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes;
		}

		private bool SkipNotExistingLanguageDirectory( string targetPath, string subDirectory )
		{
			string directory = Path.Combine( targetPath, subDirectory );

			// Files are copied into a language folder only when the target already has it with
			// these three files; otherwise the whole folder is skipped.
			if ( LanguageInfo.IsLanguageDirectory( subDirectory ) )
			{
				// It is a language directory
				return _fileSystem.DirectoryExists( directory ) &&
				       _fileSystem.FileExists( Path.Combine( directory, "local.app" ) ) &&
				       _fileSystem.FileExists( Path.Combine( directory, "local.rsc" ) ) &&
				       _fileSystem.FileExists( Path.Combine( directory, "report.app" ) );
			}

			if ( !_fileSystem.DirectoryExists( directory ) ) _fileSystem.CreateDirectory( directory );

			return true;
		}

		private bool CreateDirectory( string targetPath, string subDirectory )
		{
			string directory = Path.Combine( targetPath, subDirectory );

			if ( !_fileSystem.DirectoryExists( directory ) ) _fileSystem.CreateDirectory( directory );

			return true;
		}

		private void CopyAllServicePackFiles( string targetPath, Func<string, string, bool> processDirectory, Func<string, bool> processFile )
		{
			try
			{
				IList<SPFile> spFiles = GetServicePackFiles();
				CopyFilesToTarget( targetPath, spFiles, processDirectory, processFile );
				// Raised only when every folder was processed without an exception.
				OnInstallationComplete();
			}
			catch ( IOException ex )
			{
				throw new InstallerException( Resources.ExceptionErrorInstallingServicePack + "\n" + ex.Message, ex );
			}
		}

		private IList<SPFile> GetServicePackFiles()
		{
			List<SPFile> spFiles = new List<SPFile>();

			foreach ( FileInfo fileInfo in _fileSystem.GetPackageFiles().Where( f => f.Path.StartsWith( _packageFolder, StringComparison.OrdinalIgnoreCase ) ) )
			{
				SPFile spFile = new SPFile();
				spFile.PackageFile = fileInfo;
				spFile.TargetDirectory = GetSPRelativeDirectory( fileInfo.Path );
				spFiles.Add( spFile );
			}

			return spFiles;
		}

		private static string GetSPRelativeDirectory( string path )
		{
			string directory = Path.GetDirectoryName( path );
			int packageFolderLength = _packageFolder.Length;
			// Example: "sp\bin\a.dll" has directory "sp\bin", so "bin" is returned. "sp\a.dll" has
			// directory "sp", which is no longer than the three-character prefix, so "" is
			// returned, meaning the target root.
			return directory.Length <= packageFolderLength ? "" : directory.Substring( packageFolderLength );
		}

		private void CopyFilesToTarget( string targetPath, IList<SPFile> spFiles, Func<string, string, bool> processDirectory, Func<string, bool> processFile )
		{
			int processed = 0;

			foreach ( string subDirectory in GetDirectoriesFromFiles( spFiles ) )
			{
				string directory = Path.Combine( targetPath, subDirectory );

				if ( !processDirectory( targetPath, subDirectory ) ) continue;

				foreach ( SPFile spFile in GetFilesInDirectory( spFiles, subDirectory ) )
				{
					// The callback receives the full target file path. A false answer skips the
					// copy, but the file still counts toward progress.
					if ( processFile( Path.Combine( directory, spFile.PackageFile.FileName ) ) )
					{
						CopyFile( spFile.PackageFile, directory );
					}

					processed++;
					// Progress is a share of all package files, so files in a skipped folder are
					// never counted and the last value is then below 1.
					OnProgressUpdate( new ProgressEventArgs( (double) processed / spFiles.Count ) );
				}
			}
		}

		private static IEnumerable<string> GetDirectoriesFromFiles( IList<SPFile> spFiles )
		{
			// Folder names are compared and sorted ignoring case, so the root "" comes first and
			// "bin" comes before "bin\x".
			return spFiles.Select( f => f.TargetDirectory ).Distinct( StringComparer.OrdinalIgnoreCase ).OrderBy( d => d, StringComparer.OrdinalIgnoreCase );
		}

		private static IEnumerable<SPFile> GetFilesInDirectory( IList<SPFile> spFiles, string directory )
		{
			return spFiles.Where( f => f.TargetDirectory.Equals( directory, StringComparison.OrdinalIgnoreCase ) );
		}

		private void CopyFile( FileInfo fileInfo, string targetDirectory )
		{
			string targetFileName = Path.Combine( targetDirectory, fileInfo.FileName );

			// A package file marked not to overwrite is left alone when the target exists, even
			// after the user agreed to overwrite it.
			if ( !fileInfo.OverwriteExistingFile && _fileSystem.FileExists( targetFileName ) ) return;
			byte[] buffer = new byte[1024];

			using ( Stream sourceStream = _fileSystem.OpenPackageFile( fileInfo.Path ) )
			using ( Stream targetStream = _fileSystem.CreateOrOverwriteFile( targetFileName ) )
			{
				int numRead;

				do
				{
					// The last read returns 0, which writes nothing and ends the loop.
					numRead = sourceStream.Read( buffer, 0, 1024 );
					targetStream.Write( buffer, 0, numRead );
				}
				while ( numRead > 0 );
			}
		}

		private void OnProgressUpdate( ProgressEventArgs e )
		{
			if ( ProgressChanged != null ) ProgressChanged( this, e );
		}

		private void OnInstallationComplete()
		{
			if ( InstallationComplete != null ) InstallationComplete( this, EventArgs.Empty );
		}

		private sealed class SPFile
		{
			public FileInfo PackageFile;
			public string TargetDirectory;
		}
	}
}
