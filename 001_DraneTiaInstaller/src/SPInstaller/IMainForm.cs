/*
 * Defines the wizard window's contract: how a location is chosen, the step indexes, and the form
 * members a controller drives. The controller supplies the languages and installed applications,
 * toggles the Previous, Next and Cancel buttons, shows or hides the selection panels and the
 * impersonation warning, and advances with MoveNext. InstallPath and SelectedApplication carry the
 * user's choice back, with LocationSelectedMode saying whether an installed application or a
 * manual location was chosen.
 */
using System;
using System.Collections.Generic;

using DraneTia.Installer.SPInstaller.Core;

namespace DraneTia.Installer.SPInstaller
{
    public enum LocationSelectMode
    {
        InstalledApplication,
        Manual
    }

    /// <summary>
    /// Values start at zero and follow declaration order, so SelectLanguage is 0, ReadyToInstall 3
    /// and WizardCanceled 8.
    /// </summary>
    public enum WizardStepIndex
    {
        SelectLanguage = 0,
        SelectInstalledApplication,
        ManualSelectInstallLocation,
        ReadyToInstall,
        Install,
        InstallCompleted,
        InstallFailed,
        ImpersonationWarning,
        WizardCanceled
    }

    public interface IMainForm
    {
        void SetAvailableLanguages(IList<Language> languages);

        Language SelectedLanguage { get; set; }

        /// <summary>
        /// A double here, unlike the integer Progress of IProgressWindow.
        /// </summary>
        double Progress { get; set; }

        bool PreviousButtonEnabled { get; set; }

        bool NextButtonEnabled { get; set; }

        bool CancelButtonEnabled { get; set; }

        void ChangeNextButtonText(string text);

        string InstallPath { get; }

        void SetInstalledApplications(IList<ApplicationInfo> applications);

        ApplicationInfo SelectedApplication { get; }
        
        LocationSelectMode LocationSelectedMode { get; }

        void ApplyResources();

        void EnableApplicationSelection(bool enable);

        void EnableManualLocationSelection(bool enable);

        void EnableImpersonationWarning(bool enable);

        void Close();

        void MoveNext();
    }
}
