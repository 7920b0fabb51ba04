/*
 * Extracts files into a directory that the caller passes in or, when none is passed, that the user
 * picks in a folder dialog. Extract checks that the directory exists and then runs the installer's
 * extraction inside a progress window. The window follows the installer's ProgressChanged events
 * only while that call runs. An InstallerException from the check or from the extraction is shown
 * as a warning message box, and any other exception reaches the caller.
 */
namespace DraneTia.Installer.SPInstaller
{
	using System;
	using DraneTia.Installer.SPInstaller.Core;
	using System.Windows.Forms;
	using DraneTia.Installer.SPInstaller.Controls;
	using System.Globalization;

	internal sealed class ExtractProcess : IExtractProcess
	{
		private IInstaller _installer;
		private IDialogs _dialogs;
		private IFileSystem _fileSystem;

		/// <summary>
		/// All three collaborators are required, so a null argument fails here rather than on first
		/// use.
		/// </summary>
		public ExtractProcess( IInstaller installer, IDialogs dialogs, IFileSystem fileSystem )
		{
			if( installer == null ) throw new ArgumentNullException("installer");
			if( dialogs == null ) throw new ArgumentNullException("dialogs");
			if( fileSystem == null ) throw new ArgumentNullException("fileSystem");

			_installer = installer;
			_dialogs = dialogs;
			_fileSystem = fileSystem;
		}

		#region IExtractProcess Members

		public void Extract( string targetPath )
		{
			// A null path means no path was supplied, so the user is asked for one instead.
			if( targetPath == null )
			{
				targetPath =  AskForTargetPath();
				// A null result from the folder dialog means the user cancelled, and the method
				// ends without a message.
				if( targetPath == null)
				{
					// CANCEL PRESSED
					return;
				}
			}

			// Only InstallerException is turned into a message box; any other exception propagates
			// out of Extract.
			try
			{
				ValidateTargetPath( targetPath );
				PerformExtract( targetPath );
			}
			catch( InstallerException ex )
			{
				_dialogs.ShowMessage( ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
			}
		}

		#endregion

		private string AskForTargetPath()
		{
			return _dialogs.GetDirectoryName( Properties.Resources.ServicePackFilesFolder );
		}

		private void PerformExtract( string targetPath )
		{
			using( IProgressWindow progressWindow = _dialogs.CreateProgressWindow( Properties.Resources.ExtractFiles, string.Format( CultureInfo.CurrentCulture, Properties.Resources.ExtractFilesMessage, targetPath ) ) )
			{
				// The installer reports fractions from 0 to 1, and the window takes whole
				// percents, so 0.456 is shown as 46.
				EventHandler<ProgressEventArgs> progressChanged = delegate( object sender, ProgressEventArgs e )
				{
					progressWindow.Progress = (int)Math.Round( e.Progress * 100.0d );
				};

				// The handler is attached only for the duration of the extraction, and the finally
				// block detaches it even when Extract throws, so the installer never keeps calling
				// into a disposed window.
				_installer.ProgressChanged += progressChanged;
				try
				{
					_installer.Extract( targetPath );
				}
				finally
				{
					_installer.ProgressChanged -= progressChanged;
				}
			}
		}

		private void ValidateTargetPath( string targetPath )
		{
			// A missing directory becomes an InstallerException, which Extract reports to the user
			// as a message.
			if( !_fileSystem.DirectoryExists( targetPath ) )
			{
				throw new InstallerException( string.Format( CultureInfo.CurrentCulture, Properties.Resources.ExceptionDirectorydoesNotexist, targetPath ) );
			}
		}
	}
}
