/*
 * Checks how the installer decides that an installation uses impersonation and how the wizard
 * reacts. Each test builds an installation with Sandbox.CreateInstallation, writes av.ini and,
 * where needed, system.ini, then calls Sandbox.Reset and either asks ServiceLocator.AvSystemInfo
 * directly or drives the wizard with helpers from WizardTests.
 */
using System.IO;
using DraneTia.Installer.SPInstaller.Core;
using DraneTia.Installer.SPInstaller.Properties;
using Xunit;
using static DraneTia.Installer.SPInstaller.Tests.WizardTests;

namespace DraneTia.Installer.SPInstaller.Tests
{
    /// <summary>
    /// The impersonation warning. The INI files are read through kernel32's
    /// GetPrivateProfileString, which the stand-in stubs/kernel32 supplies under Mono.
    /// </summary>
    public class ImpersonationTests
    {
        [Fact]
        public void InstallationUsingImpersonation_LeadsToTheWarningAndFinishCloses()
        {
            string installation = Sandbox.CreateInstallation();
            // The [IMPERSONATION] section with use_impersonation set to a true value is what turns
            // the warning on.
            File.WriteAllText(Path.Combine(installation, "av.ini"), "[IMPERSONATION]\nuse_impersonation=.T.\n");
            var dialogs = Sandbox.Reset();
            using (var form = Start())
            {
                ChooseFolder(form, installation);

                // Choosing the folder goes straight to the warning page, whose Next button reads
                // Finish, and pressing it disposes the form without any message.
                Assert.Equal(WizardStepIndex.ImpersonationWarning, Step(form));
                Assert.Equal(Resources.FinishCaption, Find<System.Windows.Forms.Button>(form, "NextButton").Text);
                form.MoveNext();
                Assert.True(form.IsDisposed);
            }
            Assert.Empty(dialogs.Messages);
        }

        /// <summary>
        /// Rows: no system.ini and av.ini beside the installation gives true; system.ini pointing
        /// system_tables_loc at another folder makes av.ini there count, with section, key and
        /// surrounding spaces differing in case and layout; a system.ini without that key leaves
        /// the av.ini beside the installation giving false; av.ini without use_impersonation gives
        /// false.
        /// </summary>
        [Theory]
        [InlineData(null, true, "[IMPERSONATION]\nuse_impersonation=1", true)]
        [InlineData("[SYSTEM]\nsystem_tables_loc={0}", false, "[impersonation]\nUSE_IMPERSONATION = 1 ", true)]
        [InlineData("[SYSTEM]\nother=1", true, "[IMPERSONATION]\nuse_impersonation=1", false)]
        [InlineData(null, true, "[IMPERSONATION]\nother=1", false)]
        public void AvIni_IsReadBesideTheInstallationOrWhereSystemIniPoints(string systemIni, bool besideInstallation, string avIni, bool impersonation)
        {
            string installation = Sandbox.CreateInstallation();
            string systemData = Sandbox.NewFolder();
            if (systemIni != null)
            {
                // string.Format puts the system data folder in place of {0}; only the second row's
                // system.ini has that placeholder.
                File.WriteAllText(Path.Combine(installation, "system.ini"), string.Format(systemIni, systemData));
            }
            // The second row writes av.ini into the system data folder, the others beside the
            // installation.
            File.WriteAllText(Path.Combine(besideInstallation ? installation : systemData, "av.ini"), avIni);
            Sandbox.Reset();

            Assert.Equal(impersonation, ServiceLocator.AvSystemInfo.IsUsingImpersonation(installation));
        }

        /// <summary>
        /// .T., t, 1 and "  True  " count as true, so spaces and case do not matter; .F. and yes
        /// count as false.
        /// </summary>
        [Theory]
        [InlineData(".T.", true)]
        [InlineData("t", true)]
        [InlineData("1", true)]
        [InlineData("  True  ", true)]
        [InlineData(".F.", false)]
        [InlineData("yes", false)]
        public void UseImpersonation_AcceptsOnlyTheTrueValues(string value, bool impersonation)
        {
            string installation = Sandbox.CreateInstallation();
            File.WriteAllText(Path.Combine(installation, "av.ini"), "[IMPERSONATION]\nuse_impersonation=" + value);
            Sandbox.Reset();

            Assert.Equal(impersonation, ServiceLocator.AvSystemInfo.IsUsingImpersonation(installation));
        }

        [Fact]
        public void SystemDataFolderThatDoesNotExist_IsShownAsAWarning()
        {
            string installation = Sandbox.CreateInstallation();
            string missing = Path.Combine(installation, "missing");
            // system_tables_loc names a folder that is never created.
            File.WriteAllText(Path.Combine(installation, "system.ini"), "[SYSTEM]\nsystem_tables_loc=" + missing);
            var dialogs = Sandbox.Reset();
            using (var form = Start())
            {
                ChooseFolder(form, installation);

                // The wizard stays on the folder page and shows one warning naming that folder.
                Assert.Equal(WizardStepIndex.ManualSelectInstallLocation, Step(form));
                Assert.Equal(string.Format(Resources.ExceptionSystemDataDirectoryDoesNotExist, missing), Assert.Single(dialogs.Messages));
            }
        }
    }
}
