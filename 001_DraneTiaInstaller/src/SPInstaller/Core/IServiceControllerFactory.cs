/*
 * Checks whether a named service exists and creates a controller for it.
 */
namespace DraneTia.Installer.SPInstaller.Core
{
    public interface IServiceControllerFactory
    {
        IServiceController CreateServiceController(string serviceName);

        bool ServiceExists(string serviceName);
    }
}
