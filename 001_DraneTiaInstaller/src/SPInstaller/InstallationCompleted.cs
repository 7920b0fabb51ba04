/*
 * Static wizard page that reports a finished installation with three resource-localized labels; it
 * has no logic beyond designer layout.
 */
namespace DraneTia.Installer.SPInstaller
{
	using System.Drawing;
	using System.Windows.Forms;

	public class InstallationCompleted : System.Windows.Forms.UserControl
	{
		#region FormDesigner
		/// <summary>
		/// InitializeComponent never assigns this field, so it may be null, and Dispose only
		/// disposes it when it is set.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label InstallationCompleteTitleLabel;
		private System.Windows.Forms.Label InstallCompleteInfoLabel;
		private System.Windows.Forms.Label InstallCompleteCloseWizardLabel;
		#endregion

		public InstallationCompleted()
		{

			InitializeComponent();

		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if ( components != null )
					components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallationCompleted));
			this.InstallationCompleteTitleLabel = new System.Windows.Forms.Label();
			this.InstallCompleteInfoLabel = new System.Windows.Forms.Label();
			this.InstallCompleteCloseWizardLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// InstallationCompleteTitleLabel
			// 
			resources.ApplyResources(this.InstallationCompleteTitleLabel, "InstallationCompleteTitleLabel");
			this.InstallationCompleteTitleLabel.Name = "InstallationCompleteTitleLabel";
			// 
			// InstallCompleteInfoLabel
			// 
			resources.ApplyResources(this.InstallCompleteInfoLabel, "InstallCompleteInfoLabel");
			this.InstallCompleteInfoLabel.Name = "InstallCompleteInfoLabel";
			// 
			// InstallCompleteCloseWizardLabel
			// 
			resources.ApplyResources(this.InstallCompleteCloseWizardLabel, "InstallCompleteCloseWizardLabel");
			this.InstallCompleteCloseWizardLabel.Name = "InstallCompleteCloseWizardLabel";
			// 
			// InstallationCompleted
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.InstallCompleteCloseWizardLabel);
			this.Controls.Add(this.InstallCompleteInfoLabel);
			this.Controls.Add(this.InstallationCompleteTitleLabel);
			this.Name = "InstallationCompleted";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
