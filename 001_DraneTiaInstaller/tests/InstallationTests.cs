/*
 * Drives the service pack wizard through choosing an installation, validating it, installing,
 * cancelling and closing, using WizardTests helpers and fake installations from Sandbox. Each test
 * arranges files or services first, then calls Sandbox.Reset for fresh dialogs, and asserts the
 * wizard step, button captions, copied files and the dialog messages recorded. Helpers at the end
 * patch a program's version resource, slow the package's reads, and stand in for the communication
 * service so its Stop and Start calls can be checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using DraneTia.Installer.Pack;
using DraneTia.Installer.Pack.FileAccess;
using DraneTia.Installer.SPInstaller.Core;
using DraneTia.Installer.SPInstaller.Properties;
using Xunit;
using static DraneTia.Installer.SPInstaller.Tests.WizardTests;

namespace DraneTia.Installer.SPInstaller.Tests
{
    /// <summary>
    /// Choosing the installation and installing the service pack, through the wizard.
    /// </summary>
    public class InstallationTests
    {
        [Fact]
        public void RegisteredInstallation_IsValidatedAndLeadsToTheReadyPage()
        {
            Sandbox.CreateInstallation(Sandbox.RegisteredInstallation);
            var dialogs = Sandbox.Reset();
            using (var form = Start())
            {
                // The first MoveNext reaches the list of installations found for update; it holds
                // exactly one entry, already selected.
                form.MoveNext();
                var found = Find<ListBox>(form, "InstalledApplicationsList");
                Assert.Equal("HDS matching", Assert.Single(found.Items.Cast<ApplicationInfo>()).DisplayName);
                Assert.Same(found.Items[0], found.SelectedItem);
                // The second MoveNext validates the selected entry and reaches the ready page,
                // whose Next button reads Install.
                form.MoveNext();

                Assert.Equal(WizardStepIndex.ReadyToInstall, Step(form));
                Assert.Equal(Resources.InstallCaption, Find<Button>(form, "NextButton").Text);
                Assert.Empty(dialogs.Messages);
            }
        }

        [Theory]
        [InlineData("no path")]
        [InlineData("missing folder")]
        [InlineData("no program file")]
        [InlineData("other version")]
        [InlineData("newer service pack")]
        [InlineData("language the service pack lacks")]
        [InlineData("program in use")]
        public void ChosenFolderThatCannotBeUpdated_WarnsAndStaysOnThePage(string problem)
        {
            string installation = Sandbox.CreateInstallation();
            string program = Path.Combine(installation, "AvSystem.exe");
            string path = installation;
            Stream held = null;
            // A function, not a string, so the expected text is read only at the assertion, after
            // the wizard has started.
            Func<string> expected;
            switch (problem)
            {
                case "no path":
                    // An empty path is reported as no location selected, before any folder check.
                    path = "";
                    expected = () => Resources.ExceptionNoInstallLocationSelected;
                    break;
                case "missing folder":
                    path = Path.Combine(installation, "missing");
                    expected = () => string.Format(Resources.ExceptionDirectorydoesNotexist, path);
                    break;
                case "no program file":
                    File.Delete(program);
                    // The message joins the invalid-location text and the file-not-found text with
                    // a newline.
                    expected = () => string.Format(Resources.ExceptionInvalidInstallationLocation, path) + "\n" + string.Format(Resources.ExceptionFileNotFound, program);
                    break;
                case "other version":
                    // Writes product version 9.5.202 into the program so it no longer matches the
                    // version the service pack expects.
                    SetProductVersion(program, 9, 5, 202);
                    expected = () => string.Format(Resources.ExceptionVersionMismatch, "9.0E " + Resources.Revision + "2", "9.0E " + Resources.Revision + "3");
                    break;
                case "newer service pack":
                    // Writes product version 9.5.304, which the installer treats as a newer
                    // service pack than this one.
                    SetProductVersion(program, 9, 5, 304);
                    expected = () => string.Format(Resources.ExceptionNewerServicePackInstalled, "D", "C");
                    break;
                case "language the service pack lacks":
                    // A "de" language folder with the three language files marks an installed
                    // language that the service pack does not ship.
                    Directory.CreateDirectory(Path.Combine(installation, "de"));
                    foreach (string file in new[] { "local.app", "local.rsc", "report.app" })
                    {
                        File.WriteAllText(Path.Combine(installation, "de", file), "");
                    }
                    expected = () => Resources.ExceptionInstalledLanguageMismatch;
                    break;
                default:
                    // Holding the program open, even only for reading, is reported as the
                    // application being in use.
                    held = new FileStream(program, FileMode.Open, FileAccess.Read, FileShare.Read);
                    expected = () => Resources.ExceptionApplicationIsInUse;
                    break;
            }
            var dialogs = Sandbox.Reset();
            // A using statement on a null stream does nothing, so the cases that open no file pass
            // through here unchanged.
            using (held)
            using (var form = Start())
            {
                ChooseFolder(form, path);

                Assert.Equal(WizardStepIndex.ManualSelectInstallLocation, Step(form));
                Assert.Equal(expected(), Assert.Single(dialogs.Messages));
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Install_CopiesTheServicePackIntoTheInstallationAndFinishCloses(bool shortReads)
        {
            string installation = Sandbox.CreateInstallation();
            var dialogs = Sandbox.Reset();
            if (shortReads)
            {
                // The package reader is wrapped so every file stream returns few bytes per read;
                // the copied files must still be complete.
                Pack.Core.ServiceLocator.FileAccessService = new ShortReadPackage(Pack.Core.ServiceLocator.FileAccessService);
            }
            using (var form = Start())
            {
                ChooseFolder(form, installation);
                Assert.Equal(WizardStepIndex.ReadyToInstall, Step(form));
                form.MoveNext();

                Assert.Equal(WizardStepIndex.InstallCompleted, Step(form));
                // Progress reaches 1.0, the whole range, once the install finishes.
                Assert.Equal(1.0, ((IMainForm)form).Progress);
                Assert.Equal(Resources.FinishCaption, Find<Button>(form, "NextButton").Text);
                string sp = Path.Combine(Sandbox.BaseDirectory, "sp");
                foreach (string file in new[] { "readme.txt", "reports/balance.rpt", "nl/local.rsc" })
                {
                    // Each listed file in the installation now has the same text as its copy in
                    // the sp folder.
                    Assert.Equal(File.ReadAllText(Path.Combine(sp, file)), File.ReadAllText(Path.Combine(installation, file)));
                }
                // No "uk" folder is created in the installation.
                Assert.False(Directory.Exists(Path.Combine(installation, "uk")));
                // settings.ini in the installation ends up equal to the one in the base directory.
                Assert.Equal(File.ReadAllText(Path.Combine(Sandbox.BaseDirectory, "settings.ini")), File.ReadAllText(Path.Combine(installation, "settings.ini")));

                form.MoveNext();
                Assert.True(form.IsDisposed);
            }
            Assert.Empty(dialogs.Messages);
        }

        [Fact]
        public void Install_WhenACopyFails_ShowsItsMessageAndTheFailedPage()
        {
            string installation = Sandbox.CreateInstallation();
            var dialogs = Sandbox.Reset();
            // The existing readme.txt is held open with FileShare.None, so copying over it fails
            // during the install.
            using (new FileStream(Path.Combine(installation, "readme.txt"), FileMode.Create, FileAccess.ReadWrite, FileShare.None))
            using (var form = Start())
            {
                ChooseFolder(form, installation);
                form.MoveNext();

                Assert.Equal(WizardStepIndex.InstallFailed, Step(form));
                // The single message starts with the install error text and a newline, with the
                // copy failure's own text after it.
                Assert.StartsWith(Resources.ExceptionErrorInstallingServicePack + "\n", Assert.Single(dialogs.Messages));
                form.MoveNext();
                Assert.True(form.IsDisposed);
            }
        }

        [Theory]
        [InlineData(DialogResult.Yes)]
        [InlineData(DialogResult.No)]
        public void Cancel_AsksFirst(DialogResult answer)
        {
            var dialogs = Sandbox.Reset();
            dialogs.Answer = answer;
            using (var form = Start())
            {
                // Moves to the installation list first, so the cancel question is asked from a
                // page in the middle of the wizard.
                form.MoveNext();
                Find<Button>(form, "CloseButton").PerformClick();

                Assert.Equal(Resources.DialogCancelMessage, Assert.Single(dialogs.Messages));
                if (answer == DialogResult.No)
                {
                    // Answering No leaves the wizard on the page it was on.
                    Assert.Equal(WizardStepIndex.SelectInstalledApplication, Step(form));
                    return;
                }
                Assert.Equal(WizardStepIndex.WizardCanceled, Step(form));
                form.MoveNext();
                Assert.True(form.IsDisposed);
            }
        }

        /// <summary>
        /// Rows: a running service is stopped and waited on during validation and started again
        /// when the wizard closes, through the Close button or, in the last row, by closing the
        /// window after installing; a stopped service gets no calls at all.
        /// </summary>
        [Theory]
        [InlineData(ServiceControllerStatus.Running, new[] { "Stop", "WaitForStatus" }, new[] { "Start" }, false)]
        [InlineData(ServiceControllerStatus.Stopped, new string[0], new string[0], false)]
        [InlineData(ServiceControllerStatus.Running, new[] { "Stop", "WaitForStatus" }, new[] { "Start" }, true)]
        public void CommunicationService_StoppedByValidation_IsStartedAgainWhenTheWizardCloses(ServiceControllerStatus status, string[] atValidation, string[] atClose, bool closeWindowAfterInstall)
        {
            string installation = Sandbox.CreateInstallation();
            Sandbox.Reset();
            var service = new TestService { Status = status };
            // Replaces the registered IInstalledApplications with one built on the test service,
            // so its service calls are recorded.
            ServiceLocator.RegisterInstance(typeof(IInstalledApplications), new InstalledApplications(ServiceLocator.Registry, ServiceLocator.FileSystem, service));
            using (var form = Start())
            {
                ChooseFolder(form, installation);
                // Only the validation calls have happened while the wizard is still open.
                Assert.Equal(atValidation, service.Calls);

                if (closeWindowAfterInstall)
                {
                    // Installs, then closes the window itself on the completed page.
                    form.MoveNext();
                    form.Close();
                }
                else
                {
                    Find<Button>(form, "CloseButton").PerformClick();
                    form.MoveNext();
                }
                Assert.True(form.IsDisposed);
                // Closing adds the start call after the validation calls, in that order.
                Assert.Equal(atValidation.Concat(atClose), service.Calls);
            }
        }

        /// <summary>
        /// Sets the product version in the program file's version resource (VS_FIXEDFILEINFO:
        /// signature, structure version, file version, then product version).
        /// </summary>
        private static void SetProductVersion(string program, int major, int minor, int build)
        {
            byte[] data = File.ReadAllBytes(program);
            byte[] signature = BitConverter.GetBytes(0xFEEF04BD);
            // Finds the first offset of the signature in little-endian byte order; First throws if
            // the file holds none.
            int at = Enumerable.Range(0, data.Length - 4).First(i => data.Skip(i).Take(4).SequenceEqual(signature));
            // Offset 16 is dwProductVersionMS: major in the high word, minor in the low, so 9 and
            // 5 give 0x00090005.
            BitConverter.GetBytes((major << 16) | minor).CopyTo(data, at + 16);
            // Offset 20 is dwProductVersionLS: build in the high word and revision 0 in the low,
            // so 202 gives 0x00CA0000.
            BitConverter.GetBytes(build << 16).CopyTo(data, at + 20);
            File.WriteAllBytes(program, data);
        }

        /// <summary>
        /// The package's files, read a few bytes at a time.
        /// </summary>
        private sealed class ShortReadPackage : IFileAccessService
        {
            /// <summary>
            /// The package reader being wrapped; its file list is returned unchanged.
            /// </summary>
            private readonly IFileAccessService _package;

            public ShortReadPackage(IFileAccessService package)
            {
                _package = package;
            }

            public IList<FileInfoInternal> GetFiles()
            {
                return _package.GetFiles();
            }

            public Stream OpenFile(FileInfoInternal file)
            {
                return new ShortReadStream(_package.OpenFile(file));
            }
        }

        /// <summary>
        /// The communication service, which exists and follows Stop and Start at once.
        /// </summary>
        private sealed class TestService : IServiceControllerFactory, IServiceController
        {
            public readonly List<string> Calls = new List<string>();

            public ServiceControllerStatus Status { get; set; }

            /// <summary>
            /// Only the service named "ACS_NET" exists.
            /// </summary>
            public bool ServiceExists(string serviceName)
            {
                return serviceName == "ACS_NET";
            }

            public IServiceController CreateServiceController(string serviceName)
            {
                return this;
            }

            public void Start()
            {
                Calls.Add("Start");
                Status = ServiceControllerStatus.Running;
            }

            public void Stop()
            {
                Calls.Add("Stop");
                Status = ServiceControllerStatus.Stopped;
            }

            /// <summary>
            /// Only recorded; Stop and Start have already set the status.
            /// </summary>
            public void WaitForStatus(ServiceControllerStatus serviceControllerStatus, TimeSpan timeout)
            {
                Calls.Add("WaitForStatus");
            }
        }
    }
}
