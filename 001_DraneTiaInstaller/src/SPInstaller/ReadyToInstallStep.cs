using System.Windows.Forms;
using System.ComponentModel;

namespace DraneTia.Installer.SPInstaller
{
    /// <summary>
    /// The user control used to show the <i>ready to install</i> step of the wizard.
    /// </summary>
    public class ReadyToInstallStep : UserControl 
    {
        private IContainer components;
        private Label PressInstallLabel;
        private Label PressPreviousOrCancelLabel;

        /// <summary>
        /// Creates an instance of <see cref="ReadyToInstallStep"/>.
        /// </summary>
        public ReadyToInstallStep()
        {
            InitializeComponent();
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

        /// <summary>
        /// The label texts and layout come from the localized resources of this control.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ReadyToInstallStep));
            this.PressInstallLabel = new Label();
            this.PressPreviousOrCancelLabel = new Label();
            this.SuspendLayout();
            // 
            // PressInstallLabel
            // 
            resources.ApplyResources(this.PressInstallLabel, "PressInstallLabel");
            this.PressInstallLabel.Name = "PressInstallLabel";
            // 
            // PressPreviousOrCancelLabel
            // 
            resources.ApplyResources(this.PressPreviousOrCancelLabel, "PressPreviousOrCancelLabel");
            this.PressPreviousOrCancelLabel.Name = "PressPreviousOrCancelLabel";
            // 
            // ReadyToInstallStep
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.PressPreviousOrCancelLabel);
            this.Controls.Add(this.PressInstallLabel);
            this.Name = "ReadyToInstallStep";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
