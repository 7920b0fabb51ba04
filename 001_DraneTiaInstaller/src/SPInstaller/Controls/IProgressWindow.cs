/*
 * A disposable progress window whose title, message and integer progress callers update.
 */
using System;

namespace DraneTia.Installer.SPInstaller.Controls
{
    public interface IProgressWindow : IDisposable
    {
        string Title { get; set; }
        
        string Message { get; set; }
        
        int Progress { get; set; }
    }
}
