/*
 * Mirrors the Start, Stop, WaitForStatus and Status members of ServiceController; the tests supply
 * their own implementation that records each call.
 */
using System;
using System.ServiceProcess;

namespace DraneTia.Installer.SPInstaller.Core
{
    /// <summary>
    /// Controls one Windows service.
    /// </summary>
    public interface IServiceController
    {
        void Start();

        void Stop();

        void WaitForStatus(ServiceControllerStatus serviceControllerStatus, TimeSpan timeout);

        ServiceControllerStatus Status { get; }
    }
}
