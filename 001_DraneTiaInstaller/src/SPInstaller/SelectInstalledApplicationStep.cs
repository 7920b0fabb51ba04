/*
 * Shows a list of installed applications and two radio buttons that choose between taking the
 * install location from a listed application and entering it by hand. The mode is read straight
 * from the buttons, and each change of either button, or of the mode property, enables or disables
 * the list to match. SetInstalledApplications fills the list and selects its first entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DraneTia.Installer.SPInstaller.Core;

namespace DraneTia.Installer.SPInstaller
{
    /// <summary>
    /// The user control used to show the <i>select installed application</i> step of the wizard.
    /// </summary>
    public class SelectInstalledApplicationStep : UserControl
    {
        private IContainer components;
        private ListBox InstalledApplicationsList;
        private RadioButton SelectInstalledApplicationButton;
        private RadioButton ManualSelectButton;
        private Label SelectInstalledApplicationTitleLabel;
        private Label SelectApplicationInfoLabel;

        /// <summary>
        /// Creates an instance of <see cref="SelectInstalledApplicationStep"/>.
        /// </summary>

        public SelectInstalledApplicationStep()
        {
            InitializeComponent();
            // Both buttons feed the same handler, since checking one unchecks the other and either
            // change must update the list.
            SelectInstalledApplicationButton.CheckedChanged += LocationSelectModeChanged;
            ManualSelectButton.CheckedChanged += LocationSelectModeChanged;
            // Starts in installed-application mode, which checks that button and enables the list.
            this.LocationSelectMode = LocationSelectMode.InstalledApplication;
        }

        /// <summary>
        /// Gets the currently selected application.
        /// </summary>
        public ApplicationInfo SelectedApplication
        {
            // Null when nothing is selected, for example after an empty list was set.
            get { return InstalledApplicationsList.SelectedItem as ApplicationInfo; }
        }

        /// <summary>
        /// Sets the available applications for update.
        /// </summary>
        /// <param name="applicationInfo">The list of applications which can be selected.</param>
        public void SetInstalledApplications(IList<ApplicationInfo> applicationInfo)
        {
            if (applicationInfo == null)
            {
                throw new ArgumentNullException("applicationInfo");
            }
            // Replaces rather than appends, so a second call drops the earlier entries.
            InstalledApplicationsList.Items.Clear();
            foreach (ApplicationInfo info in applicationInfo)
            {
                InstalledApplicationsList.Items.Add(info);
            }
            if (InstalledApplicationsList.Items.Count > 0)
            {
                // Preselecting the first item keeps SelectedApplication non-null whenever the list
                // has entries.
                InstalledApplicationsList.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Gets or sets the active <see cref="LocationSelectMode">location select mode</see>.
        /// </summary>
        public LocationSelectMode LocationSelectMode
        {
            get
            {
                if (ManualSelectButton.Checked)
                {
                    return LocationSelectMode.Manual;
                }
                // Neither button checked also counts as installed-application mode.
                return LocationSelectMode.InstalledApplication;
            }
            set
            {
                // Values other than the two named modes leave the buttons unchanged.
                switch (value)
                {
                    case LocationSelectMode.InstalledApplication:
                        SelectInstalledApplicationButton.Checked = true;
                        break;
                    case LocationSelectMode.Manual:
                        ManualSelectButton.Checked = true;
                        break;
                }
                // Called directly because checking an already checked button raises no
                // CheckedChanged, and the list state must still be updated.
                LocationSelectModeChanged();
            }
        }

        private void LocationSelectModeChanged(object sender, EventArgs e)
        {
            LocationSelectModeChanged();
        }

        private void LocationSelectModeChanged()
        {
            InstalledApplicationsList.Enabled = (LocationSelectMode == LocationSelectMode.InstalledApplication);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; 
        /// <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectInstalledApplicationStep));
            this.InstalledApplicationsList = new ListBox();
            this.SelectInstalledApplicationButton = new RadioButton();
            this.ManualSelectButton = new RadioButton();
            this.SelectInstalledApplicationTitleLabel = new Label();
            this.SelectApplicationInfoLabel = new Label();
            this.SuspendLayout();
            // 
            // InstalledApplicationsList
            // 
            resources.ApplyResources(this.InstalledApplicationsList, "InstalledApplicationsList");
            this.InstalledApplicationsList.FormattingEnabled = true;
            this.InstalledApplicationsList.Name = "InstalledApplicationsList";
            // 
            // SelectInstalledApplicationButton
            // 
            resources.ApplyResources(this.SelectInstalledApplicationButton, "SelectInstalledApplicationButton");
            this.SelectInstalledApplicationButton.Name = "SelectInstalledApplicationButton";
            this.SelectInstalledApplicationButton.TabStop = true;
            this.SelectInstalledApplicationButton.UseVisualStyleBackColor = true;
            // 
            // ManualSelectButton
            // 
            resources.ApplyResources(this.ManualSelectButton, "ManualSelectButton");
            this.ManualSelectButton.Name = "ManualSelectButton";
            this.ManualSelectButton.TabStop = true;
            this.ManualSelectButton.UseVisualStyleBackColor = true;
            // 
            // SelectInstalledApplicationTitleLabel
            // 
            resources.ApplyResources(this.SelectInstalledApplicationTitleLabel, "SelectInstalledApplicationTitleLabel");
            this.SelectInstalledApplicationTitleLabel.Name = "SelectInstalledApplicationTitleLabel";
            // 
            // SelectApplicationInfoLabel
            // 
            resources.ApplyResources(this.SelectApplicationInfoLabel, "SelectApplicationInfoLabel");
            this.SelectApplicationInfoLabel.Name = "SelectApplicationInfoLabel";
            // 
            // SelectInstalledApplicationStep
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.SelectApplicationInfoLabel);
            this.Controls.Add(this.SelectInstalledApplicationTitleLabel);
            this.Controls.Add(this.ManualSelectButton);
            this.Controls.Add(this.SelectInstalledApplicationButton);
            this.Controls.Add(this.InstalledApplicationsList);
            this.Name = "SelectInstalledApplicationStep";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
