/*
 * Wizard page where the user picks a language from a drop-down list and reads welcome and summary
 * texts built from the update version. SetLanguages fills the list, and SelectedLanguage reads or
 * sets the current choice. UpdateLabelsWithUpdateVersion formats two of the labels from resource
 * format strings. SetLanguages has to run before setting SelectedLanguage can match anything.
 */
namespace DraneTia.Installer.SPInstaller
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using DraneTia.Installer.SPInstaller.Core;
	using System.Globalization;

	public class LanguageStep : UserControl
	{
			#region FormDesigner
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label LanguageLabel;
		private System.Windows.Forms.ComboBox LanguageCombobox;
		private System.Windows.Forms.Label LanguageDescriptionLabel;
		private System.Windows.Forms.Label IntroductionTextLabel;
		private System.Windows.Forms.Label WizardSummaryLabel;
		private System.Windows.Forms.Label PressNexLlabel;
		#endregion

		public LanguageStep()
		{

			InitializeComponent();

		}

		/// <summary>
		/// Replaces the list's contents and keeps the order of the given list; a null list throws
		/// before anything is cleared.
		/// </summary>
		public void SetLanguages( IList<Language> languages )
		{
			if( languages == null ) throw new ArgumentNullException("languages");

			this.LanguageCombobox.Items.Clear();
			foreach( Language lng in languages )
			{
				this.LanguageCombobox.Items.Add( lng );
			}
		}

		public Language SelectedLanguage
		{
			get
			{
				// The cast returns null when nothing is selected.
				return (Language)LanguageCombobox.SelectedItem;
			}
			set
			{
				// The setter looks for a list item that equals value, using the item's Equals, and
				// selects that instance. If no item matches, including when value is null, the
				// selection is cleared.
				Language newSelectedLanguage = null;
				foreach( Language language in LanguageCombobox.Items )
				{
					if( language.Equals( value ) )
					{
						newSelectedLanguage = language;
						break;
					}
				}

				LanguageCombobox.SelectedItem = newSelectedLanguage;
			}
		}

		/// <summary>
		/// The same version fills two labels in different formats, Version for the welcome text and
		/// ServicePack for the summary; a null version throws before either label changes.
		/// </summary>
		public void UpdateLabelsWithUpdateVersion( ApplicationVersion version )
		{
			if( version == null ) throw new ArgumentNullException("version");

			IntroductionTextLabel.Text = string.Format( CultureInfo.CurrentCulture, Properties.Resources.InstallWelcome, version.ToString( VersionFormat.Version ) );
			WizardSummaryLabel.Text = string.Format( CultureInfo.CurrentCulture, Properties.Resources.InstallSummary, version.ToString( VersionFormat.ServicePack ) );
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanguageStep));
			this.LanguageDescriptionLabel = new System.Windows.Forms.Label();
			this.LanguageLabel = new System.Windows.Forms.Label();
			this.LanguageCombobox = new System.Windows.Forms.ComboBox();
			this.IntroductionTextLabel = new System.Windows.Forms.Label();
			this.WizardSummaryLabel = new System.Windows.Forms.Label();
			this.PressNexLlabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// LanguageDescriptionLabel
			// 
			resources.ApplyResources(this.LanguageDescriptionLabel, "LanguageDescriptionLabel");
			this.LanguageDescriptionLabel.Name = "LanguageDescriptionLabel";
			// 
			// LanguageLabel
			// 
			resources.ApplyResources(this.LanguageLabel, "LanguageLabel");
			this.LanguageLabel.Name = "LanguageLabel";
			// 
			// LanguageCombobox
			// 
			this.LanguageCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.LanguageCombobox.FormattingEnabled = true;
			resources.ApplyResources(this.LanguageCombobox, "LanguageCombobox");
			this.LanguageCombobox.Name = "LanguageCombobox";
			// 
			// IntroductionTextLabel
			// 
			resources.ApplyResources(this.IntroductionTextLabel, "IntroductionTextLabel");
			this.IntroductionTextLabel.Name = "IntroductionTextLabel";
			this.IntroductionTextLabel.Tag = "/notran";
			// 
			// WizardSummaryLabel
			// 
			resources.ApplyResources(this.WizardSummaryLabel, "WizardSummaryLabel");
			this.WizardSummaryLabel.Name = "WizardSummaryLabel";
			this.WizardSummaryLabel.Tag = "/notran";
			// 
			// PressNexLlabel
			// 
			resources.ApplyResources(this.PressNexLlabel, "PressNexLlabel");
			this.PressNexLlabel.Name = "PressNexLlabel";
			// 
			// LanguageStep
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.PressNexLlabel);
			this.Controls.Add(this.WizardSummaryLabel);
			this.Controls.Add(this.IntroductionTextLabel);
			this.Controls.Add(this.LanguageDescriptionLabel);
			this.Controls.Add(this.LanguageCombobox);
			this.Controls.Add(this.LanguageLabel);
			this.Name = "LanguageStep";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
