/*
 * Main wizard window that hosts the installer's step pages in a fixed order. The decisions are
 * left to a MainProcess, which drives the form through IMainForm. The form passes wizard moves,
 * the Next, Previous and Close buttons, and window closing on to that process. In return the
 * process reads the user's choices back through properties that forward to the step controls. The
 * steps are created and the wizard events are wired before the process is built and initialized.
 */
namespace DraneTia.Installer.SPInstaller
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Windows.Forms;
	using DraneTia.Installer.SPInstaller.Controls;
	using DraneTia.Installer.SPInstaller.Core;
	using System.Collections.Generic;

	public class MainForm : Form, IMainForm
	{
		/// <summary>
		/// Created last in the constructor, after every step control exists, because the process is
		/// handed this form.
		/// </summary>
		private MainProcess _process;

		private LanguageStep _languageStep;
		private SelectInstalledApplicationStep _selectInstalledApplicationStep;
		private ManualSelectInstallLocationStep _manualSelectInstallLocationStep;
		private ImpersonationStep _impersonationStep;
		private ReadyToInstallStep _readyToInstallStep;
		private InstallStep _installStep;
		private InstallationCompleted _installCompletedStep;
		private InstallationFailed _installFailedStep;
		private WizardCanceledStep _wizardCancelledStep;

		public MainForm()
		{
			InitializeComponent();
			// This is set after InitializeComponent, so it replaces any icon the designer
			// resources applied.
			this.Icon = DraneTia.Installer.SPInstaller.Properties.Resources.ACCVIEW;


			// The wizard's integer step indices are cast directly to WizardStepIndex further down,
			// so the order of these Add calls has to match that enum.
			_languageStep = new LanguageStep();
			this.wizard.Steps.Add( _languageStep );

			_selectInstalledApplicationStep = new SelectInstalledApplicationStep();
			this.wizard.Steps.Add( _selectInstalledApplicationStep );

			_manualSelectInstallLocationStep = new ManualSelectInstallLocationStep();
			this.wizard.Steps.Add( _manualSelectInstallLocationStep );

			_readyToInstallStep = new ReadyToInstallStep();
			this.wizard.Steps.Add( _readyToInstallStep );

			_installStep = new InstallStep();
			this.wizard.Steps.Add( _installStep );

			_installCompletedStep = new InstallationCompleted();
			this.wizard.Steps.Add( _installCompletedStep );

			_installFailedStep = new InstallationFailed();
			this.wizard.Steps.Add( _installFailedStep );

			_impersonationStep = new ImpersonationStep();
			this.wizard.Steps.Add( _impersonationStep );

			_wizardCancelledStep = new WizardCanceledStep();
			this.wizard.Steps.Add( _wizardCancelledStep );

			// Runs after every step is added and before any handler is attached.
			this.wizard.UpdateSteps();
			this.wizard.NextStep += new EventHandler<WizardStepEventArgs>( wizard_NextStep );
			this.wizard.Moved +=new EventHandler<WizardMovedEventArgs>(wizard_Moved);

			_process = new MainProcess(this);

			_process.Initialize();
		}

		#region IMainForm Members

		public bool PreviousButtonEnabled
		{
			set
			{
				this.PreviousButton.Enabled = value;
			}
			get
			{
				return this.PreviousButton.Enabled;
			}
		}
		public bool NextButtonEnabled
		{
			set
			{
				this.NextButton.Enabled = value;
			}
			get
			{
				return this.NextButton.Enabled;
			}
		}
		public bool CancelButtonEnabled
		{
			set
			{
				this.CloseButton.Enabled = value;
			}
			get
			{
				return this.CloseButton.Enabled;
			}
		}
		public Language SelectedLanguage
		{
			set
			{
				_languageStep.SelectedLanguage = value;
			}
			get
			{
				return _languageStep.SelectedLanguage;
			}
		}

		public double Progress
		{
			set
			{
				// The process works with fractions from 0 to 1, so 0.37 shows as 37. Reading back
				// returns whole percents only: 0.379 is stored as 38 and read as 0.38.
				_installStep.Progress = (int)Math.Round(value * 100.0d);
			}
			get
			{
				return _installStep.Progress / 100.0d;
			}
		}

		/// <summary>
		/// Returns the raw text box contents, which may be empty, and does no check on them.
		/// </summary>
		public string InstallPath
		{
			get
			{
				return _manualSelectInstallLocationStep.InstallPath;
			}
		}

		public ApplicationInfo SelectedApplication
		{
			get
			{
				return _selectInstalledApplicationStep.SelectedApplication;
			}
		}

		public LocationSelectMode LocationSelectedMode
		{
			get
			{
				return _selectInstalledApplicationStep.LocationSelectMode;
			}
		}

		public void SetAvailableLanguages(IList<Language> languages)
		{
			_languageStep.SetLanguages( languages );
		}

		public void SetInstalledApplications(IList<ApplicationInfo> applications)
		{
			_selectInstalledApplicationStep.SetInstalledApplications( applications );
		}

		public void EnableApplicationSelection(bool enable)
		{
			_selectInstalledApplicationStep.Enabled = enable;
		}

		public void EnableManualLocationSelection(bool enable)
		{
			_manualSelectInstallLocationStep.Enabled = enable;
		}

		public void EnableImpersonationWarning(bool enable)
		{
			_impersonationStep.Enabled = enable;
		}

		public void ChangeNextButtonText(string text)
		{
			NextButton.Text = text;
		}

		/// <summary>
		/// Both the Next button and the process move forward through this method.
		/// </summary>
		public void MoveNext()
		{
			wizard.MoveNext();
		}
		#endregion


		void wizard_NextStep(object sender, WizardStepEventArgs e)
		{
			WizardStepIndex index = (WizardStepIndex)e.NextStepIndex;
			// The process can veto the move by returning false, or redirect it by changing index
			// through ref. For example, it can skip from the application list to a different step.
			// The possibly changed index is written back so that the wizard goes where the process
			// decided.
			e.Cancel = !_process.NextStep( (WizardStepIndex)e.CurrentStepIndex, ref index );

			e.NextStepIndex = (int)index;

			// The buttons are adjusted for the target step only when the move goes ahead.
			if( !e.Cancel )
			{
				_process.AdjustButtons( index );
			}
		}

		void wizard_Moved( object sender, WizardMovedEventArgs e )
		{
			_process.WizardMoved( (WizardStepIndex)e.PreviousStepIndex, (WizardStepIndex)e.CurrentStepIndex );
		}

		/// <summary>
		/// Localized resources are applied first, and then the version-dependent labels on the
		/// language step are refilled.
		/// </summary>
		public void ApplyResources()
		{
			LanguageController.ApplyResources(this);

			UpdateLabelsWithUpdateVersion();
		}

		#region Event handlers

		private void NextButton_Click(object sender, EventArgs e)
		{
			MoveNext();
		}

		/// <summary>
		/// Going back does not ask the process for permission; the buttons are adjusted for
		/// whichever step is current after the move.
		/// </summary>
		private void PreviousButton_Click(object sender, EventArgs e)
		{
			wizard.MovePrevious();
			_process.AdjustButtons( (WizardStepIndex)wizard.StepIndex );
		}

		/// <summary>
		/// The result is ignored here, and the closing flag is false to mark a button press rather
		/// than a window close.
		/// </summary>
		private void CloseButton_Click(object sender, EventArgs e)
		{
			CancelWizard( false );
		}

		/// <summary>
		/// The process decides whether the wizard may end, and it is told the current step and
		/// whether the window is already closing.
		/// </summary>
		private bool CancelWizard( bool closing )
		{
			return _process.CancelWizard( (WizardStepIndex)wizard.StepIndex, closing );
		}

		/// <summary>
		/// Calling Close raises FormClosing, so a close started by the process is also passed back
		/// through CancelWizard with closing set to true.
		/// </summary>
		void IMainForm.Close()
		{
			Close();
		}

		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The window stays open whenever the process refuses to cancel at the current step.
			e.Cancel = !CancelWizard( true );
		}

		#endregion

		private void UpdateLabelsWithUpdateVersion()
		{
			_languageStep.UpdateLabelsWithUpdateVersion( _process.UpdateVersion );
		}

		#region FormDesigner

		/// <summary>
		/// InitializeComponent never assigns this field, so Dispose checks it for null.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Panel NavigationPanel;
		private Wizard wizard;
		private System.Windows.Forms.Button PreviousButton;
		private System.Windows.Forms.Button NextButton;
		private System.Windows.Forms.Button CloseButton;
		private System.Windows.Forms.GroupBox groupBox1;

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


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.NavigationPanel = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.PreviousButton = new System.Windows.Forms.Button();
			this.NextButton = new System.Windows.Forms.Button();
			this.CloseButton = new System.Windows.Forms.Button();
			this.wizard = new DraneTia.Installer.SPInstaller.Controls.Wizard();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.NavigationPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Image = global::DraneTia.Installer.SPInstaller.Properties.Resources.wizard_head;
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// NavigationPanel
			// 
			this.NavigationPanel.Controls.Add(this.groupBox1);
			this.NavigationPanel.Controls.Add(this.PreviousButton);
			this.NavigationPanel.Controls.Add(this.NextButton);
			this.NavigationPanel.Controls.Add(this.CloseButton);
			resources.ApplyResources(this.NavigationPanel, "NavigationPanel");
			this.NavigationPanel.Name = "NavigationPanel";
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// PreviousButton
			// 
			resources.ApplyResources(this.PreviousButton, "PreviousButton");
			this.PreviousButton.Name = "PreviousButton";
			this.PreviousButton.UseVisualStyleBackColor = true;
			this.PreviousButton.Click += new System.EventHandler(this.PreviousButton_Click);
			// 
			// NextButton
			// 
			resources.ApplyResources(this.NextButton, "NextButton");
			this.NextButton.Name = "NextButton";
			this.NextButton.UseVisualStyleBackColor = true;
			this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
			// 
			// CloseButton
			// 
			this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.CloseButton, "CloseButton");
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.UseVisualStyleBackColor = true;
			this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
			// 
			// wizard
			// 
			resources.ApplyResources(this.wizard, "wizard");
			this.wizard.Name = "wizard";
			// 
			// MainForm
			// 
			this.AcceptButton = this.NextButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.CloseButton;
			this.Controls.Add(this.wizard);
			this.Controls.Add(this.NavigationPanel);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "MainForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.NavigationPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
