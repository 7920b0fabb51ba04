/*
 * Cancelable data for a pending wizard move: a handler may set Cancel or change NextStepIndex to
 * redirect the move.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace DraneTia.Installer.SPInstaller.Controls
{
	public sealed class WizardStepEventArgs : CancelEventArgs
	{
		private Wizard _wizard;

		public WizardStepEventArgs( Wizard wizard, int currentStepIndex, int nextStepIndex )
		{
			if ( wizard == null ) throw new ArgumentNullException( "wizard" );

			_wizard = wizard;
			NextStepIndex = nextStepIndex;
			CurrentStepIndex = currentStepIndex;
		}

		public int NextStepIndex { get; set; }

		/// <summary>
		/// Indexes the wizard's Steps directly, so reading it throws when NextStepIndex is out of
		/// range.
		/// </summary>
		public Control NextStep { get { return _wizard.Steps[NextStepIndex]; } }

		public int CurrentStepIndex { get; private set; }

		public Control CurrentStep { get { return _wizard.Steps[CurrentStepIndex]; } }
	}
}
