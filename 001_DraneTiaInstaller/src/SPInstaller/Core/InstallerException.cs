using System;
using System.Runtime.Serialization;

namespace DraneTia.Installer.SPInstaller.Core
{
    /// <summary>
    /// A failure the user is told about in a message; the wizard stays on its step or shows the
    /// failed page.
    /// </summary>
    [Serializable]
    public sealed class InstallerException : Exception
    {
        public InstallerException(string message)
            : base(message)
        {
        }

        public InstallerException(string message, Exception inner)
            : base(message, inner)
        {
        }

        private InstallerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
