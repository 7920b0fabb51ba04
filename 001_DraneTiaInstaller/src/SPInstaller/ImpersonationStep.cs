/*
 * Wizard page that shows a warning icon with a title and read-only rich text. Clicking a link in
 * that text opens the link's text through the shell with Process.Start.
 */
namespace DraneTia.Installer.SPInstaller
{
	using System.Windows.Forms;
	using System.Diagnostics;

	public class ImpersonationStep : System.Windows.Forms.UserControl
	{


		#region FormDesigner
		/// <summary>
		/// The designer code never assigns this field, so it can stay null; Dispose checks for
		/// that.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label ImpersonationTitleLabel;
		private System.Windows.Forms.RichTextBox ImpersonationLabel;
		private System.Windows.Forms.Label InstallCompleteCloseWizardLabel;
		#endregion

		public ImpersonationStep()
		{

			InitializeComponent();

		}

		/// <summary>
		/// LinkText is handed unchanged to Process.Start, so whatever the rich text marks as a link
		/// is launched by the shell.
		/// </summary>
		private void ImpersonationLabel_LinkClicked( object sender, LinkClickedEventArgs e )
		{
			Process.Start( e.LinkText );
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImpersonationStep));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.ImpersonationTitleLabel = new System.Windows.Forms.Label();
			this.InstallCompleteCloseWizardLabel = new System.Windows.Forms.Label();
			this.ImpersonationLabel = new System.Windows.Forms.RichTextBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::DraneTia.Installer.SPInstaller.Properties.Resources.WarningIcon;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// ImpersonationTitleLabel
			// 
			resources.ApplyResources(this.ImpersonationTitleLabel, "ImpersonationTitleLabel");
			this.ImpersonationTitleLabel.Name = "ImpersonationTitleLabel";
			// 
			// InstallCompleteCloseWizardLabel
			// 
			resources.ApplyResources(this.InstallCompleteCloseWizardLabel, "InstallCompleteCloseWizardLabel");
			this.InstallCompleteCloseWizardLabel.Name = "InstallCompleteCloseWizardLabel";
			// 
			// ImpersonationLabel
			// 
			resources.ApplyResources(this.ImpersonationLabel, "ImpersonationLabel");
			this.ImpersonationLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ImpersonationLabel.Name = "ImpersonationLabel";
			this.ImpersonationLabel.ReadOnly = true;
			this.ImpersonationLabel.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.ImpersonationLabel_LinkClicked);
			// 
			// ImpersonationStep
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ImpersonationLabel);
			this.Controls.Add(this.InstallCompleteCloseWizardLabel);
			this.Controls.Add(this.ImpersonationTitleLabel);
			this.Controls.Add(this.pictureBox1);
			this.Name = "ImpersonationStep";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
