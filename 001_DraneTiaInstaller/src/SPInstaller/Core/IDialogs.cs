/*
 * Wraps user interaction: message boxes that return the chosen DialogResult, creation of progress
 * windows, and a folder prompt that returns a path string.
 */
using System.Windows.Forms;
using DraneTia.Installer.SPInstaller.Controls;

namespace DraneTia.Installer.SPInstaller.Core
{
    public interface IDialogs
    {
        DialogResult ShowMessage(
            string message,
            MessageBoxButtons buttons,
            MessageBoxIcon icon);

        IProgressWindow CreateProgressWindow(string title, string message);

        string GetDirectoryName(string description);
    }
}
