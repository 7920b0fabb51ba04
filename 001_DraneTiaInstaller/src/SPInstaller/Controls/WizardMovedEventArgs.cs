/*
 * Carries the step indices from before and after a wizard move that was not cancelled.
 */
using System;

namespace DraneTia.Installer.SPInstaller.Controls
{
	public sealed class WizardMovedEventArgs : EventArgs
	{
		public WizardMovedEventArgs( int previousStep, int currentStep )
		{
			PreviousStepIndex = previousStep;
			CurrentStepIndex = currentStep;
		}

		public int PreviousStepIndex { get; set; }
		public int CurrentStepIndex { get; set; }
	}
}
