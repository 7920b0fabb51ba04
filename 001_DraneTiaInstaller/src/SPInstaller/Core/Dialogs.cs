/*
 * Wraps the Windows Forms message box, progress window and folder browser behind the dialog
 * interface, so callers can show UI without touching Windows Forms directly.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using DraneTia.Installer.SPInstaller.Controls;
using DraneTia.Installer.SPInstaller.Properties;

namespace DraneTia.Installer.SPInstaller.Core
{
    /// <summary>
    /// Provides access to dialog boxes.
    /// </summary>
    internal sealed class Dialogs : IDialogs
    {
        [SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
        public DialogResult ShowMessage(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Every message box carries the application title from the resources.
            return MessageBox.Show(message, Resources.ApplicationTitle, buttons, icon);
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Caller is responsible for disposing the window.")]
        public IProgressWindow CreateProgressWindow(string title, string message)
        {
            // The window is made visible before it is returned.
            return new ProgressWindow
            {
                Title = title,
                Message = message,
                Visible = true
            };
        }

        public string GetDirectoryName(string description)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.Description = description;
                dialog.ShowNewFolderButton = true;
                // Cancelling or closing the browser gives null instead of a path, and the using
                // block disposes the dialog on both paths.
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }
                return dialog.SelectedPath;
            }
        }
    }
}
