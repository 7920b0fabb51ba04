using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Forms;
using DraneTia.Installer.SPInstaller.Core;
using DraneTia.Installer.SPInstaller.Properties;

namespace DraneTia.Installer.SPInstaller
{
    /// <summary>
    /// The main application logic. It is independent on the hosting environment.
    /// </summary>
    /// <remarks>The class carries the finite state machine which defines the application logic.
    /// Only this class contains knowledge about the relationships between the individual steps.</remarks>
    public sealed class MainProcess
    {
        #region Fields

        private readonly IMainForm _mainForm;
        private readonly IDialogs _dialogs;
        private readonly LanguageController _languageController;
        private readonly IFileSystem _fileSystem;
        private readonly IInstalledApplications _installedApplications;
        private readonly IInstaller _installer;
        private readonly IAvSystemInfo _avSystemInfo;
        private string _installPath;
        private LocationSelectMode _locationSelectMode;

        /// <summary>
        /// This is set by CancelWizard and consumed once by the next NextStep call, which redirects
        /// to WizardCanceled.
        /// </summary>
        private bool _cancelled;
        #endregion Fields

        #region Consructors

        /// <summary>
        /// Creates an instance of <see cref="MainProcess"/>.
        /// </summary>
        /// <param name="mainForm">The main form instance.</param>
        public MainProcess(IMainForm mainForm)
            : this(
                mainForm, 
                ServiceLocator.FileSystem,
                ServiceLocator.Dialogs,
                ServiceLocator.InstalledApplications,
                ServiceLocator.AvSystemInfo,
                ServiceLocator.Installer)
        { }

        /// <summary>
        /// Creates an instance of <see cref="MainProcess"/>.
        /// </summary>
        /// <param name="mainForm">The main form instance.</param>
        /// <param name="fileSystem">The file system service.</param>
        /// <param name="dialogs">The dialogs service.</param>
        /// <param name="installedApplications">The provider of data for installed applications information</param>
        /// <param name="avSystemInfo">The service for AVSystem installation.</param>
        /// <param name="installer">The installer.</param>
        internal MainProcess(
            IMainForm mainForm,
            IFileSystem fileSystem,
            IDialogs dialogs,
            IInstalledApplications installedApplications,
            IAvSystemInfo avSystemInfo,
            IInstaller installer)
        {
            if (mainForm == null)
            {
                throw new ArgumentNullException("mainForm");
            }
            if (fileSystem == null)
            {
                throw new ArgumentNullException("fileSystem");
            }
            if (dialogs == null)
            {
                throw new ArgumentNullException("dialogs");
            }
            if (installedApplications == null)
            {
                throw new ArgumentNullException("installedApplications");
            }
            if (installer == null)
            {
                throw new ArgumentNullException("installer");
            }
            if (avSystemInfo == null)
            {
                throw new ArgumentNullException("avSystemInfo");
            }

            _mainForm = mainForm;
            _fileSystem = fileSystem;
            _dialogs = dialogs;
            _installedApplications = installedApplications;
            _installer = installer;
            _avSystemInfo = avSystemInfo;
            _languageController = new LanguageController();
        }

        #endregion Consructors

        /// <summary>
        /// Intializes the <see cref="MainProcess"/> instance.
        /// </summary>
        public void Initialize()
        {
            _mainForm.SetAvailableLanguages(_languageController.Languages);
            _mainForm.SelectedLanguage = _languageController.DefaultLanguage;
            IList<ApplicationInfo> applicationForUpdate = _installedApplications.GetApplicationsForUpdate();
            _mainForm.SetInstalledApplications(applicationForUpdate);
            // With no installed copies, the only choice left is manual selection, so both the form
            // and the process are switched to it.
            if (applicationForUpdate.Count == 0)
            {
                _mainForm.EnableApplicationSelection(false);
                _locationSelectMode = LocationSelectMode.Manual;
            }
            AdjustButtons(WizardStepIndex.SelectLanguage);
            // Resources are applied last so the form shows the default language set just above.
            _mainForm.ApplyResources();
        }

        public ApplicationVersion UpdateVersion
        {
            get
            {
                return _installedApplications.UpdateInformation.Version;
            }
        }

        /// <summary>
        /// Switches the wizard to the next step.
        /// </summary>
        /// <param name="currentStep">Which step is active now?</param>
        /// <param name="nextStep">Which step should be active after the operation finishes?</param>
        /// <returns><c>True</c> if the wizard should change to another step, <c>false</c> if the wizard is already in its final step.</returns>
        /// <remarks>The current implementation does not handle the <paramref name="nextStep"/> 
        /// argument. It is used for future expansion, if a step should be able to decide that the
        /// wizard should proceed <i>beyond</i> the immediately following step. The parameter can
        /// be produce an error if inspected by the caller at this moment. A non-<see cref="WizardStepIndex.InstallCompleted"/>
        /// value should be ignored.</remarks>
        [SuppressMessage("Microsoft.Naming", "CA1719:ParameterNamesShouldNotMatchMemberNames")]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")]
        public bool NextStep(WizardStepIndex currentStep, ref WizardStepIndex nextStep)
        {
            try
            {
                // The flag is cleared here so that a later Next press handles the canceled step
                // normally and closes the form.
                if (_cancelled)
                {
                    nextStep = WizardStepIndex.WizardCanceled;
                    _cancelled = false;
                    return true;
                }

                switch (currentStep)
                {
                    case WizardStepIndex.SelectLanguage:
                        // This returns true with nextStep left unchanged, so the wizard moves to
                        // the step that immediately follows.
                        return LanguageSelected();

                    case WizardStepIndex.SelectInstalledApplication:
                        InstalledApplicationSelected();
                        if (_locationSelectMode == LocationSelectMode.InstalledApplication)
                        {
                            // An installed copy already yields a validated path, so the
                            // manual-location step is skipped.
                            nextStep = ReadyToInstall();
                        }
                        else
                        {
                            nextStep = WizardStepIndex.ManualSelectInstallLocation;
                        }
                        return true;

                    case WizardStepIndex.ManualSelectInstallLocation:
                        UpdateInstallPath();
                        nextStep = ReadyToInstall();
                        return true;

                    case WizardStepIndex.ReadyToInstall:
                        // Pressing Install moves to the Install step, and WizardMoved then
                        // triggers the installation.
                        return true;

                    case WizardStepIndex.Install:
                        try
                        {
                            Install();
                        }
                        catch (InstallerException ex)
                        {
                            _dialogs.ShowMessage(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // If installation fails, the wizard shows the failure step instead of
                            // the completed step.
                            nextStep = WizardStepIndex.InstallFailed;
                        }
                        return true;

                    case WizardStepIndex.InstallCompleted:
                    case WizardStepIndex.InstallFailed:
                    case WizardStepIndex.ImpersonationWarning:
                    case WizardStepIndex.WizardCanceled:
                        // All final steps close the wizard. The communication service is restarted
                        // first, but only when it was running before setup began.
                        _installedApplications.StartCommunicationServiceWhenStartedBeforeSetup();
                        _mainForm.Close();
                        return false;

                    default:
                        throw new ArgumentException(string.Format(
                            CultureInfo.CurrentCulture, "Unknown step: '{0}'.", currentStep));
                }
            }
            catch (InstallerException ex)
            {
                // Validation failures such as a bad path keep the wizard on the current step,
                // shown by the false return.
                _dialogs.ShowMessage(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        private bool LanguageSelected()
        {
            _languageController.SetActiveLanguage(_mainForm.SelectedLanguage);
            _mainForm.ApplyResources();
            return true;
        }

        private void InstalledApplicationSelected()
        {
            _locationSelectMode = _mainForm.LocationSelectedMode;
            bool usingInstalledLocation = (_locationSelectMode == LocationSelectMode.InstalledApplication);
            _mainForm.EnableManualLocationSelection(!usingInstalledLocation);
            if (usingInstalledLocation)
            {
                UpdateInstallPath();
            }
        }

        private void UpdateInstallPath()
        {
            _installPath = GetInstallPathFromForm();
        }

        private WizardStepIndex ReadyToInstall()
        {
            // _installPath must already be set by one of the two selection steps before this runs.
            bool impersonationUsed = _avSystemInfo.IsUsingImpersonation(_installPath);
            _mainForm.EnableImpersonationWarning(impersonationUsed);
            return impersonationUsed ? WizardStepIndex.ImpersonationWarning : WizardStepIndex.ReadyToInstall;
        }

        private void Install()
        {
            // The handlers are attached only for this one call and are always detached, so a
            // repeated install never adds duplicate handlers.
            _installer.ProgressChanged += installer_ProgressChanged;
            _installer.InstallationComplete += installer_InstallationComplete;
            try
            {
                _installer.Install(_installPath);
            }
            finally
            {
                _installer.ProgressChanged -= installer_ProgressChanged;
                _installer.InstallationComplete -= installer_InstallationComplete;
            }
        }

        private void installer_ProgressChanged(object sender, ProgressEventArgs e)
        {
            _mainForm.Progress = e.Progress;
        }

        private void installer_InstallationComplete(object sender, EventArgs e)
        {
            // Completion forces the progress to 1.0, a full bar, whatever the last progress report
            // was.
            _mainForm.Progress = 1.0;
        }

        private string GetInstallPathFromForm()
        {
            string installLocation;
            if (_locationSelectMode == LocationSelectMode.Manual)
            {
                installLocation = _mainForm.InstallPath;
            }
            else
            {
                // This requires a list selection in InstalledApplication mode. An empty list gives
                // an InstallerException instead of a null reference.
                if (_mainForm.SelectedApplication == null)
                {
                    throw new InstallerException(Resources.ExceptionNoInstalledApplicationSelected);
                }
                installLocation = _mainForm.SelectedApplication.InstallLocation;
            }
            if (string.IsNullOrEmpty(installLocation))
            {
                throw new InstallerException(Resources.ExceptionNoInstallLocationSelected);
            }
            // The path is made absolute before the existence and application checks, so relative
            // input is checked against the current directory.
            installLocation = _fileSystem.GetFullPath(installLocation);

            if (!_fileSystem.DirectoryExists(installLocation))
            {
                throw new InstallerException(
                    string.Format(CultureInfo.CurrentCulture, Resources.ExceptionDirectorydoesNotexist, installLocation));
            }
            // This check may throw if the folder does not contain a valid installation.
            _installedApplications.ValidateApplicationLocation(installLocation);
            return installLocation;
        }

        /// <summary>
        /// Ask the user whether he wants to cancel the wizard.
        /// </summary>
        /// <param name="currentStep">Current step of the wizard.</param>
        /// <param name="closing"><c>True</c> when the call is made during form closing process, <c>false</c> otherwise.</param>
        /// <returns><c>True</c> if the user is allowed to cancel the wizard in its current state, 
        /// <c>false</c> otherwise.</returns>
        public bool CancelWizard(WizardStepIndex currentStep, bool closing)
        {
            // After Install the wizard is already in a final step, so cancelling closes without
            // asking, and restarts the communication service as Finish does. During closing the
            // form is already shutting down, so Close is not called again.
            if (currentStep > WizardStepIndex.Install)
            {
                _cancelled = true;
                _installedApplications.StartCommunicationServiceWhenStartedBeforeSetup();
                if (!closing)
                {
                    _mainForm.Close();
                }
                return true;
            }

            if (_dialogs.ShowMessage(
                Resources.DialogCancelMessage,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning)
                == DialogResult.Yes)
            {
                _cancelled = true;
                // MoveNext runs NextStep, which sees _cancelled and jumps to WizardCanceled.
                // Returning false keeps the form open to show that step.
                _mainForm.MoveNext();
            }
            return false;
        }

        /// <summary>
        /// Should be called when the wizard moves to a new step.
        /// </summary>
        /// <param name="nextStep">The step the wizard moved to.</param>
        public void AdjustButtons(WizardStepIndex nextStep)
        {
            // Back is disabled on the first step and from Install onward, because the installation
            // cannot be undone.
            _mainForm.PreviousButtonEnabled = (nextStep != WizardStepIndex.SelectLanguage) && (nextStep < WizardStepIndex.Install);
            // Next is disabled only during Install, where the wizard advances by itself when
            // installation ends.
            _mainForm.NextButtonEnabled = (nextStep != WizardStepIndex.Install);
            _mainForm.CancelButtonEnabled = nextStep < WizardStepIndex.Install;
            if (nextStep == WizardStepIndex.ReadyToInstall)
            {
                _mainForm.ChangeNextButtonText(Resources.InstallCaption);
            }
            else if (nextStep > WizardStepIndex.Install)
            {
                _mainForm.ChangeNextButtonText(Resources.FinishCaption);
            }
            else
            {
                _mainForm.ChangeNextButtonText(Resources.NextCaption);
            }
        }

        /// <summary>
        /// Should be called when the form proceeded to another step.
        /// </summary>
        /// <param name="previousStep">The previous step the wizard moved from.</param>
        /// <param name="currentStep">The step the wizard moved to.</param>
        public void WizardMoved(WizardStepIndex previousStep, WizardStepIndex currentStep)
        {
            // The installation runs only when the Install step is reached by moving forward.
            if (currentStep == WizardStepIndex.Install && previousStep < currentStep)
            {
                InstallCompleted();
            }
        }

        /// <summary>
        /// Called when the installer has finished its task.
        /// </summary>
        private void InstallCompleted()
        {
            // Moving next runs NextStep for the Install step, which performs the installation.
            _mainForm.MoveNext();
        }
    }
}
