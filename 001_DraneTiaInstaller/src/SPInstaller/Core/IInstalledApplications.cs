using System.Collections.Generic;

namespace DraneTia.Installer.SPInstaller.Core
{
    /// <summary>
    /// The installations this service pack applies to, and the checks made on a chosen one.
    /// </summary>
    public interface IInstalledApplications
    {
        UpdateInformation UpdateInformation { get; }

        IList<ApplicationInfo> GetApplicationsForUpdate();

        void ValidateApplicationLocation(string path);

        void StartCommunicationServiceWhenStartedBeforeSetup();
    }
}
