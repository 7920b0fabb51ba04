/*
 * Carries progress as a fraction of the work done so far.
 */
using System;

namespace DraneTia.Installer.SPInstaller.Core
{
	public class ProgressEventArgs : EventArgs
	{
		public double Progress { get; private set; }

		public ProgressEventArgs( double progress )
		{
			Progress = progress;
		}
	}
}
