/*
 * Installs into or extracts to a target path, reporting progress and completion through events.
 */
using System;

namespace DraneTia.Installer.SPInstaller.Core
{
    public interface IInstaller
    {
        event EventHandler<ProgressEventArgs> ProgressChanged;

        event EventHandler InstallationComplete;

        void Install(string targetPath);

        void Extract(string targetPath);
    }
}
