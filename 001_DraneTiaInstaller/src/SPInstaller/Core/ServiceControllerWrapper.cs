/*
 * Forwards start, stop, waiting and status reads to a System.ServiceProcess.ServiceController for
 * one named service, behind the IServiceController interface so callers can substitute it.
 */
using System;
using System.ServiceProcess;

namespace DraneTia.Installer.SPInstaller.Core
{
    /// <summary>
    /// Wrapper class for ServiceController.
    /// </summary>
    public sealed class ServiceControllerWrapper : IServiceController, IDisposable
    {
        private ServiceController _serviceController;

        public ServiceControllerWrapper(string serviceName)
        {
            if (serviceName == null)
            {
                throw new ArgumentNullException("serviceName");
            }
            _serviceController = new ServiceController(serviceName);
        }
        public void Start()
        {
            _serviceController.Start();
        }

        public void Stop()
        {
            _serviceController.Stop();
        }

        public void WaitForStatus(ServiceControllerStatus serviceControllerStatus, TimeSpan timeout)
        {
            // ServiceController.WaitForStatus throws System.ServiceProcess.TimeoutException when
            // the timeout passes before the status is reached.
            _serviceController.WaitForStatus(serviceControllerStatus, timeout);
        }

        public ServiceControllerStatus Status
        {
            get { return _serviceController.Status; }
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Clearing the field makes a second Dispose call a no-op.
            if (_serviceController != null)
            {
                _serviceController.Dispose();
                _serviceController = null;
            }
        }
        #endregion
    }
}
