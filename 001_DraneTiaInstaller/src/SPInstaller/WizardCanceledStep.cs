/*
 * Shows the page for a cancelled wizard: three labels whose text and layout all come from the
 * control's resources, built once in the constructor and released with the control.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace DraneTia.Installer.SPInstaller
{
    /// <summary>
    /// The user control used to show the <i>wizard canceled</i> step of the wizard.
    /// </summary>
    public class WizardCanceledStep : UserControl
    {
        private IContainer components;
        private Label WizardCancelledTitleLabel;
        private Label WizardCancelledInfoLabel;
        private Label WizardCancelledClickFinishLabel;

        /// <summary>
        /// Creates an instance of <see cref="WizardCanceledStep"/>.
        /// </summary>
        public WizardCanceledStep()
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
        /// Text and layout of each label and of the control come from resources keyed by the
        /// control names, so changes belong in the resource file.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WizardCanceledStep));
            this.WizardCancelledTitleLabel = new Label();
            this.WizardCancelledInfoLabel = new Label();
            this.WizardCancelledClickFinishLabel = new Label();
            this.SuspendLayout();
            // 
            // WizardCancelledTitleLabel
            // 
            resources.ApplyResources(this.WizardCancelledTitleLabel, "WizardCancelledTitleLabel");
            this.WizardCancelledTitleLabel.Name = "WizardCancelledTitleLabel";
            // 
            // WizardCancelledInfoLabel
            // 
            resources.ApplyResources(this.WizardCancelledInfoLabel, "WizardCancelledInfoLabel");
            this.WizardCancelledInfoLabel.Name = "WizardCancelledInfoLabel";
            // 
            // WizardCancelledClickFinishLabel
            // 
            resources.ApplyResources(this.WizardCancelledClickFinishLabel, "WizardCancelledClickFinishLabel");
            this.WizardCancelledClickFinishLabel.Name = "WizardCancelledClickFinishLabel";
            // 
            // WizardCanceledStep
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.WizardCancelledClickFinishLabel);
            this.Controls.Add(this.WizardCancelledInfoLabel);
            this.Controls.Add(this.WizardCancelledTitleLabel);
            this.Name = "WizardCanceledStep";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
