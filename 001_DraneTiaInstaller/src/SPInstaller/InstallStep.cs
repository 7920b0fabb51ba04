/*
 * Wizard page with an info label and a continuous progress bar, and a Progress property that reads
 * and writes the bar's value.
 */
namespace DraneTia.Installer.SPInstaller
{
	using System;
	using System.Windows.Forms;

	public class InstallStep : UserControl
	{
		#region FormDesigner
		/// <summary>
		/// Never assigned by InitializeComponent, so it can be null; Dispose checks for that.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private Label InstallInfoLabel;
		private ProgressBar installationProgress;
		#endregion

		public InstallStep()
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallStep));
			this.InstallInfoLabel = new System.Windows.Forms.Label();
			this.installationProgress = new ProgressBar();
			this.SuspendLayout();
			// 
			// InstallInfoLabel
			// 
			this.InstallInfoLabel.AccessibleDescription = null;
			this.InstallInfoLabel.AccessibleName = null;
			resources.ApplyResources(this.InstallInfoLabel, "InstallInfoLabel");
			this.InstallInfoLabel.Font = null;
			this.InstallInfoLabel.Name = "InstallInfoLabel";
			// 
			// installationProgress
			// 
			this.installationProgress.AccessibleDescription = null;
			this.installationProgress.AccessibleName = null;
			resources.ApplyResources(this.installationProgress, "installationProgress");
			this.installationProgress.BackgroundImage = null;
			this.installationProgress.Font = null;
			this.installationProgress.Name = "installationProgress";
			this.installationProgress.Step = 1;
			this.installationProgress.Style = ProgressBarStyle.Continuous;
			// 
			// InstallStep
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.InstallInfoLabel);
			this.Controls.Add(this.installationProgress);
			this.Font = null;
			this.Name = "InstallStep";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The value goes straight to ProgressBar.Value, which throws if the value lies outside the
		/// bar's Minimum to Maximum range.
		/// </summary>
		public int Progress
		{
			set
			{
				this.installationProgress.Value = value;
			}
			get
			{
				return this.installationProgress.Value;
			}
		}
	}
}
