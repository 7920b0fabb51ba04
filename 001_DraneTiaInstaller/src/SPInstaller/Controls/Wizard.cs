/*
 * Hosts an ordered list of step controls and shows only the one at StepIndex, sized to fill the
 * wizard. MoveNext and MovePrevious find the nearest enabled step in that direction and raise
 * NextStep or PreviousStep, where handlers may cancel or retarget the move. If the move goes
 * ahead, the wizard swaps in the new step and raises Moved. The wizard owns its steps and disposes
 * all of them, shown or not.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DraneTia.Installer.SPInstaller.Core;

namespace DraneTia.Installer.SPInstaller.Controls
{
	public sealed class Wizard : Control, ILanguageAwareControl
	{
		private bool _disposed;

		public Wizard()
		{
			Steps = new List<Control>();
		}

		public IList<Control> Steps { get; private set; }

		/// <summary>
		/// Starts at 0 and changes only through the move methods. When Steps is empty it points
		/// past the end, and CurrentStep is then null.
		/// </summary>
		public int StepIndex { get; private set; }

		public Control CurrentStep { get { return StepIndex < Steps.Count ? Steps[StepIndex] : null; } }

		public event EventHandler<WizardStepEventArgs> NextStep;

		private void OnNextStep( WizardStepEventArgs e )
		{
			EventHandler<WizardStepEventArgs> next = NextStep;
			if ( next != null ) next( this, e );
		}

		public event EventHandler<WizardStepEventArgs> PreviousStep;

		private void OnPreviousStep( WizardStepEventArgs e )
		{
			EventHandler<WizardStepEventArgs> previous = PreviousStep;
			if ( previous != null ) previous( this, e );
		}

		public event EventHandler<WizardMovedEventArgs> Moved;

		private void OnMoved( WizardMovedEventArgs e )
		{
			EventHandler<WizardMovedEventArgs> moved = Moved;
			if ( moved != null ) moved( this, e );
		}

		public void MoveNext()
		{
			// If no enabled step follows, the target stays equal to StepIndex, yet the event and
			// Moved are still raised.
			int calculatedStepIndex = StepIndex;

			for ( int i = StepIndex + 1; i < Steps.Count; i++ )
			{
				if ( Steps[i].Enabled )
				{
					calculatedStepIndex = i;
					break;
				}
			}

			WizardStepEventArgs nextStepEventArgs = new WizardStepEventArgs( this, StepIndex, calculatedStepIndex );
			OnNextStep( nextStepEventArgs );

			if ( nextStepEventArgs.Cancel )
			{
				return;
			}

			int previousStepIndex = StepIndex;
			// Taken from the event args rather than from the computed index, because a NextStep
			// handler may have set NextStepIndex to another step.
			StepIndex = nextStepEventArgs.NextStepIndex;

			ActivateCurrentStep();

			WizardMovedEventArgs movedEventArgs = new WizardMovedEventArgs( previousStepIndex, StepIndex );
			OnMoved( movedEventArgs );
		}

		public void MovePrevious()
		{
			int calculatedStepIndex = StepIndex;

			for ( int i = StepIndex - 1; i >= 0; i-- )
			{
				if ( Steps[i].Enabled )
				{
					calculatedStepIndex = i;
					break;
				}
			}

			WizardStepEventArgs nextStepEventArgs = new WizardStepEventArgs( this, StepIndex, calculatedStepIndex );
			OnPreviousStep( nextStepEventArgs );

			if ( nextStepEventArgs.Cancel )
			{
				return;
			}

			int previousStepIndex = StepIndex;
			StepIndex = nextStepEventArgs.NextStepIndex;

			ActivateCurrentStep();

			WizardMovedEventArgs movedEventArgs = new WizardMovedEventArgs( previousStepIndex, StepIndex );
			OnMoved( movedEventArgs );
		}

		public void UpdateSteps()
		{
			ActivateCurrentStep();
		}

		private void ActivateCurrentStep()
		{
			SuspendLayout();
			// Clear only detaches the previously shown step without disposing it, so it can be
			// shown again on a later move.
			Controls.Clear();

			Control step = CurrentStep;

			if ( step == null ) { ResumeLayout( true ); return; }

			step.Left = 0;
			step.Top = 0;
			step.Width = Width;
			step.Height = Height;
			// Anchoring to all four sides keeps the step the same size as the wizard when the
			// wizard is later resized.
			step.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			step.Visible = true;

			Controls.Add( CurrentStep );

			ResumeLayout( true );
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && !_disposed )
			{
				foreach ( Control step in Steps )
				{
					// Steps not currently shown are not child controls, so base disposal would not
					// reach them.
					step.Dispose();
				}
			}

			_disposed = true;
			base.Dispose( disposing );
		}

		public void ApplyResources()
		{
			foreach ( Control control in Steps )
			{
				LanguageController.ApplyResources( control );
			}
		}
	}
}
