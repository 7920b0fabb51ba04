/*
 * Drives the real MainForm through its wizard the way a user would, by calling MoveNext and
 * setting named controls, after Sandbox.Reset has installed fresh services and recording dialogs.
 * Find looks controls up by name at any depth, and Step reads the wizard's current page as a
 * WizardStepIndex. One test checks what the first two pages show for the sample service pack and
 * the sandbox registry. The other switches between English and Dutch and compares each page's
 * texts with the form resources for that culture.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DraneTia.Installer.SPInstaller.Controls;
using DraneTia.Installer.SPInstaller.Core;
using DraneTia.Installer.SPInstaller.Properties;
using Xunit;

namespace DraneTia.Installer.SPInstaller.Tests
{
    /// <summary>
    /// The wizard, driven through the real MainForm and MainProcess with the sample service pack.
    /// </summary>
    public class WizardTests
    {
        internal static MainForm Start()
        {
            var form = new MainForm();
            // The form is shown before it is returned, and the caller must dispose it, as each
            // test does with using.
            form.Show();
            return form;
        }

        internal static T Find<T>(Control parent, string name) where T : Control
        {
            // Controls.Find with true searches nested containers too. Single throws when the name
            // is missing or appears twice, so a renamed or duplicated control fails at the lookup,
            // not at the assertion.
            return (T)parent.Controls.Find(name, true).Single();
        }

        internal static WizardStepIndex Step(MainForm form)
        {
            return (WizardStepIndex)Find<Wizard>(form, "wizard").StepIndex;
        }

        /// <summary>
        /// From the language page to the folder page, where the folder is typed, and Next.
        /// </summary>
        internal static void ChooseFolder(MainForm form, string path)
        {
            // The first MoveNext leaves the language page. ManualSelectButton is checked before
            // the second MoveNext, and the third MoveNext submits the typed path.
            form.MoveNext();
            Find<RadioButton>(form, "ManualSelectButton").Checked = true;
            form.MoveNext();
            Find<TextBox>(form, "InstallLocationTextbox").Text = path;
            form.MoveNext();
        }

        [Fact]
        public void Start_ShowsTheLanguagesTheServicePackVersionAndTheRegisteredInstallation()
        {
            Sandbox.Reset();
            using (var form = Start())
            {
                Assert.Equal(WizardStepIndex.SelectLanguage, Step(form));
                var languages = Find<ComboBox>(form, "LanguageCombobox");
                // Dutch comes first, then English, so the order of the list is part of the
                // expectation.
                Assert.Equal(new[] { "Nederlands", "English" }, languages.Items.Cast<Language>().Select(l => l.Description));
                // The preselected entry must carry the thread's current UI culture name exactly,
                // so the result depends on the culture the test runs under.
                Assert.Equal(CultureInfo.CurrentUICulture.Name, ((Language)languages.SelectedItem).CultureName);
                // The expected version is built from "9.0E", the Revision resource and "3". The
                // summary line is formatted with the letter C.
                Assert.Equal(string.Format(Resources.InstallWelcome, "9.0E " + Resources.Revision + "3"), Find<Label>(form, "IntroductionTextLabel").Text);
                Assert.Equal(string.Format(Resources.InstallSummary, "C"), Find<Label>(form, "WizardSummaryLabel").Text);

                form.MoveNext();
                var found = Find<ListBox>(form, "InstalledApplicationsList").Items.Cast<ApplicationInfo>();
                // Sandbox writes four uninstall entries, but only one has the product GUID,
                // version 9.0.503 and an InstallLocation. The list must hold exactly that one.
                Assert.Equal(Sandbox.RegisteredInstallation, Assert.Single(found).InstallLocation);
            }
        }

        [Fact]
        public void ChoosingALanguage_SwitchesEveryPagesTexts()
        {
            Sandbox.Reset();
            using (var form = Start())
            {
                var texts = new List<string>();
                foreach (string culture in new[] { "en", "nl" })
                {
                    form.SelectedLanguage = new Language(culture, culture);
                    form.MoveNext();

                    // Looks only at the direct children it is given. A control with no Name.Text
                    // resource in that culture is skipped, so only localised texts are collected.
                    void CheckTexts(Type type, Control.ControlCollection controls)
                    {
                        var resources = new ComponentResourceManager(type);
                        foreach (Control control in controls)
                        {
                            string text = resources.GetString(control.Name + ".Text", CultureInfo.GetCultureInfo(culture));
                            if (text != null)
                            {
                                Assert.Equal(text, control.Text);
                                texts.Add(text);
                            }
                        }
                    }
                    foreach (Control page in Find<Wizard>(form, "wizard").Steps)
                    {
                        CheckTexts(page.GetType(), page.Controls);
                    }
                    // The process sets the Next button's text after the resources are applied.
                    CheckTexts(typeof(MainForm), Find<Panel>(form, "NavigationPanel").Controls);
                    Assert.Equal(Resources.ResourceManager.GetString("NextCaption", CultureInfo.GetCultureInfo(culture)), Find<Button>(form, "NextButton").Text);
                    Find<Button>(form, "PreviousButton").PerformClick();
                }
                Assert.Equal(WizardStepIndex.SelectLanguage, Step(form));
                // Both passes visit the same controls, so the first half of texts is English and
                // the second half Dutch. Unequal halves show that switching actually changed
                // texts.
                Assert.NotEqual(texts.Take(texts.Count / 2), texts.Skip(texts.Count / 2));
            }
        }
    }
}
