/*
 * Creates service controller wrappers by name and tests whether a service exists by scanning all
 * installed services for an exact, case-sensitive name match.
 */
using System.Linq;
using System.ServiceProcess;

namespace DraneTia.Installer.SPInstaller.Core
{
    /// <summary>
    /// Provides control of Acs
    /// </summary>
    public sealed class ServiceControllerFactory : IServiceControllerFactory
    {
        public IServiceController CreateServiceController(string serviceName)
        {
            return new ServiceControllerWrapper(serviceName);
        }

        public bool ServiceExists(string serviceName)
        {
            return ServiceController.GetServices().Any(s => s.ServiceName == serviceName);
        }
    }
}
