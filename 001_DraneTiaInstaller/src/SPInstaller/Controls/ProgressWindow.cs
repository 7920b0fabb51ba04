using System.Drawing;
using System.Windows.Forms;

namespace DraneTia.Installer.SPInstaller.Controls
{
	/// <summary>
	/// A small window with a message and a progress bar. It is shown while work runs without a
	/// message loop, so each progress change repaints it at once.
	/// </summary>
	internal sealed class ProgressWindow : Form, IProgressWindow
	{
		private Label _messageLabel;
		private ProgressBar _progressBar;

		public ProgressWindow()
		{
			_messageLabel = new Label { Location = new Point( 12, 12 ), Size = new Size( 376, 40 ) };
			_progressBar = new ProgressBar { Location = new Point( 12, 60 ), Size = new Size( 376, 23 ), Style = ProgressBarStyle.Continuous };

			ClientSize = new Size( 400, 95 );
			Controls.Add( _messageLabel );
			Controls.Add( _progressBar );
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
		}

		public string Title
		{
			get { return Text; }
			set { Text = value; }
		}

		public string Message
		{
			get { return _messageLabel.Text; }
			set { _messageLabel.Text = value; }
		}

		/// <summary>
		/// 0 to 100.
		/// </summary>
		public int Progress
		{
			get { return _progressBar.Value; }
			set
			{
				_progressBar.Value = value;
				Refresh();
			}
		}
	}
}
