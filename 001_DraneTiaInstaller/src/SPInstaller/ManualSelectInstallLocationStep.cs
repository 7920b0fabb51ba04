/*
 * Wizard page where the user types or browses to an install folder. InstallPath is simply the text
 * box's text, and the browse button opens a folder dialog that starts at that text. The chosen
 * folder is written back to the text only when the user confirms the dialog.
 */
namespace DraneTia.Installer.SPInstaller
{
	using System;
	using System.Windows.Forms;

	public class ManualSelectInstallLocationStep : System.Windows.Forms.UserControl
	{
		#region FormDesigner
		/// <summary>
		/// Never set by InitializeComponent, so it may be null; Dispose checks for that.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label InstallLocationLabel;
		private System.Windows.Forms.TextBox InstallLocationTextbox;
		private System.Windows.Forms.Button InstallLocationButton;
		private System.Windows.Forms.Label ManualSelectInstalledApllicationTitle;
		private System.Windows.Forms.Label ManualSelectInstallationInfoLabel;
		#endregion

		public ManualSelectInstallLocationStep()
		{
			InitializeComponent();
		}

		/// <summary>
		/// No check is made on the value, so it may be empty or point to a folder that does not
		/// exist.
		/// </summary>
		public string InstallPath
		{
			set
			{
				InstallLocationTextbox.Text = value;
			}
			get
			{
				return InstallLocationTextbox.Text;
			}
		}

		private void InstallLocationButton_Click(object sender, EventArgs e)
		{
			using( FolderBrowserDialog folderDialog = new FolderBrowserDialog() )
			{
				// The dialog opens at whatever path is currently typed.
				folderDialog.SelectedPath = InstallPath;
				// With no new-folder button, the user can only pick a folder that already exists.
				folderDialog.ShowNewFolderButton = false;
				folderDialog.Description = Properties.Resources.InstallLocationDescription;

				// Only OK updates the text; cancelling leaves the typed path unchanged.
				if( folderDialog.ShowDialog() == DialogResult.OK )
				{
					this.InstallPath = folderDialog.SelectedPath;
				}
			}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualSelectInstallLocationStep));
			this.InstallLocationLabel = new System.Windows.Forms.Label();
			this.InstallLocationTextbox = new System.Windows.Forms.TextBox();
			this.InstallLocationButton = new System.Windows.Forms.Button();
			this.ManualSelectInstalledApllicationTitle = new System.Windows.Forms.Label();
			this.ManualSelectInstallationInfoLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// InstallLocationLabel
			// 
			resources.ApplyResources(this.InstallLocationLabel, "InstallLocationLabel");
			this.InstallLocationLabel.Name = "InstallLocationLabel";
			// 
			// InstallLocationTextbox
			// 
			resources.ApplyResources(this.InstallLocationTextbox, "InstallLocationTextbox");
			this.InstallLocationTextbox.Name = "InstallLocationTextbox";
			// 
			// InstallLocationButton
			// 
			resources.ApplyResources(this.InstallLocationButton, "InstallLocationButton");
			this.InstallLocationButton.Name = "InstallLocationButton";
			this.InstallLocationButton.UseVisualStyleBackColor = true;
			this.InstallLocationButton.Click += new System.EventHandler(this.InstallLocationButton_Click);
			// 
			// ManualSelectInstalledApllicationTitle
			// 
			resources.ApplyResources(this.ManualSelectInstalledApllicationTitle, "ManualSelectInstalledApllicationTitle");
			this.ManualSelectInstalledApllicationTitle.Name = "ManualSelectInstalledApllicationTitle";
			// 
			// ManualSelectInstallationInfoLabel
			// 
			resources.ApplyResources(this.ManualSelectInstallationInfoLabel, "ManualSelectInstallationInfoLabel");
			this.ManualSelectInstallationInfoLabel.Name = "ManualSelectInstallationInfoLabel";
			// 
			// ManualSelectInstallLocationStep
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ManualSelectInstallationInfoLabel);
			this.Controls.Add(this.ManualSelectInstalledApllicationTitle);
			this.Controls.Add(this.InstallLocationButton);
			this.Controls.Add(this.InstallLocationTextbox);
			this.Controls.Add(this.InstallLocationLabel);
			this.Name = "ManualSelectInstallLocationStep";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
