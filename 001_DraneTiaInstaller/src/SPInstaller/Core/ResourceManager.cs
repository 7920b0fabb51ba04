using System;

namespace DraneTia.Installer.SPInstaller.Core
{
    /// <summary>
    /// Looks up the resources named after the given type in that type's assembly.
    /// </summary>
    internal sealed class ResourceManager : System.Resources.ResourceManager
    {
        public ResourceManager(Type resourceSource)
            : base(resourceSource)
        {
        }
    }
}
