/*
 * Finds installed copies of the product that this service pack targets and checks a chosen folder
 * before updating it. At construction the update information is read from the package, and its
 * product id, version, executable name and language list drive the later checks. Candidates come
 * from the machine's Uninstall registry keys, filtered by ProductGuid and exact version.
 * Validating a folder also stops a running ACS_NET service and records that in a flag, so
 * StartCommunicationServiceWhenStartedBeforeSetup can restart it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using DraneTia.Installer.SPInstaller.Properties;

namespace DraneTia.Installer.SPInstaller.Core
{
    /// <summary>
    /// Provides access to information about the installed DraneTia applications.
    /// </summary>
    public sealed class InstalledApplications : IInstalledApplications
    {
        private IRegistry _registry;
        private IFileSystem _fileSystem;
        private IServiceControllerFactory _serviceControllerFactory;
        /// <summary>
        /// Set only by TryStopAcs once it has asked a running ACS_NET to stop; it is never reset,
        /// so every later call to StartCommunicationServiceWhenStartedBeforeSetup tries a restart.
        /// </summary>
        private bool _acsRunningAtStartSetup;
        public UpdateInformation UpdateInformation { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstalledApplications"/> class.
        /// </summary>
        public InstalledApplications(IRegistry registry, IFileSystem fileSystem, IServiceControllerFactory serviceControllerFactory)
        {
            if (registry == null)
            {
                throw new ArgumentNullException("registry");
            }
            if (fileSystem == null)
            {
                throw new ArgumentNullException("fileSystem");
            }
            if (serviceControllerFactory == null)
            {
                throw new ArgumentNullException("serviceControllerFactory");
            }
            _registry = registry;
            _fileSystem = fileSystem;
            _serviceControllerFactory = serviceControllerFactory;
            // Loaded eagerly, so any error from reading the package file surfaces in the
            // constructor rather than in later calls.
            UpdateInformation = LoadUpdateInformation();
        }

        /// <summary>
        /// Obtains a list of installed applications to which this service pack can be applied.
        /// </summary>
        /// <returns>A list of installed applications.</returns>
        public IList<ApplicationInfo> GetApplicationsForUpdate()
        {
            // Both the ProductGuid and the full version must match; an installation of the right
            // product at another version is left out.
            return GetInstalledApplications(UpdateInformation.ProductId)
                .Where(i => i.Version.Equals(UpdateInformation.Version))
                .ToList();
        }

        /// <summary>
        /// Checks whether the specified location contains an installation which is suitable for this service pack.
        /// </summary>
        /// <param name="path">The path to check.</param>
        /// <exception cref="InstallerException">The specified path is not valid for this service pack.</exception>
        public void ValidateApplicationLocation(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }
            try
            {
                // The order matters: the version and language checks run first, so ACS_NET is
                // stopped only for a folder that passes them, and the exclusive-open test runs
                // after the stop attempt.
                CheckVersion(path);
                ValidateInstalledLanguages(path);
                TryStopAcs();
                CheckNotInUseAndWritable(path);
            }
            catch (FileNotFoundException exception)
            {
                throw new InstallerException(
                    string.Format(CultureInfo.CurrentCulture, Resources.ExceptionInvalidInstallationLocation, path) + "\n" + exception.Message,
                    exception);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void StartCommunicationServiceWhenStartedBeforeSetup()
        {
            // Does nothing unless this instance stopped the service earlier; a service that was
            // already stopped before setup stays stopped.
            if (_acsRunningAtStartSetup)
            {
                try
                {
                    if (_serviceControllerFactory.ServiceExists("ACS_NET"))
                    {
                        var serviceController = _serviceControllerFactory.CreateServiceController("ACS_NET");
                        // Only a fully stopped service is started; one in another state, such as
                        // stop pending, is left alone.
                        if (serviceController.Status == ServiceControllerStatus.Stopped)
                        {
                            serviceController.Start();
                        }
                    }
                }
                catch
                {
                    // There is nothing the user can do with the exception
                    // Everything is OK
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void TryStopAcs()
        {
            try
            {
                if (_serviceControllerFactory.ServiceExists("ACS_NET"))
                {
                    var serviceController = _serviceControllerFactory.CreateServiceController("ACS_NET");
                    // A service that is not running is not touched, and the flag stays false.
                    if (serviceController.Status == ServiceControllerStatus.Running)
                    {
                        serviceController.Stop();
                        // Set once Stop is asked, so the service is restarted later even when the
                        // wait of at most 5 seconds times out.
                        _acsRunningAtStartSetup = true;
                        serviceController.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(5.0));
                        // A short extra pause follows the wait before the folder checks continue.
                        Thread.Sleep(500);
                    }
                }
            }
            catch
            {
                // There is nothing the user can do with the exception
                // The user has to stop the service by him self
            }
        }

        #region UpdateInformation
        private UpdateInformation LoadUpdateInformation()
        {
            // The update information comes from the SPInstaller.updateinfo file inside the
            // package; the stream is disposed once it has been parsed.
            using (var stream = _fileSystem.OpenPackageFile("SPInstaller.updateinfo"))
                return UpdateInformation.Load(stream);
        }
        #endregion
        #region Registry
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private IList<ApplicationInfo> GetInstalledApplications(Guid productId)
        {
            var result = new List<ApplicationInfo>();
            // Keys without a usable ProductGuid map to Guid.Empty; matching keys whose data cannot
            // form an ApplicationInfo give null and are skipped.
            foreach (var key in GetApplicationKeys())
            {
                var appId = GetApplicationId(key);
                if (appId == productId)
                {
                    var info = GetApplicationInfo(key, appId);
                    if (info != null)
                    {
                        result.Add(info);
                    }
                }
            }
            return result;
        }

        private IEnumerable<IRegistryKey> GetApplicationKeys()
        {
            // If access is denied partway, the keys gathered before the failure are still
            // returned, so the list can be partial or empty.
            var result = new List<IRegistryKey>();
            try
            {
                var uninstallKey = _registry.OpenLocalMachineSubkey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall");
                foreach (var keyName in uninstallKey.GetSubkeyNames())
                {
                    var key = uninstallKey.OpenSubkey(keyName);
                    result.Add(key);
                }
            }
            catch (UnauthorizedAccessException)
            {
                Trace.TraceWarning("Unable to read keys from SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall");
            }
            return result;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static Guid GetApplicationId(IRegistryKey applicationKey)
        {
            try
            {
                var productGuid = (string)applicationKey.GetValue("ProductGuid");
                if (!string.IsNullOrEmpty(productGuid))
                {
                    try
                    {
                        // A value that is not a valid Guid string makes the constructor throw; the
                        // empty catch swallows that and the method falls through to Guid.Empty.
                        return new Guid(productGuid);
                    }
                    catch
                    {
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                Trace.TraceWarning(string.Format(CultureInfo.CurrentCulture, "Unable to read data from uninstall key: Uninstall key={0}", applicationKey.Name));
            }
            return Guid.Empty;
        }

        private static ApplicationInfo GetApplicationInfo(IRegistryKey applicationKey, Guid applicationId)
        {
            string displayName = null;
            string displayVersion = null;
            string installLocation = null;

            try
            {
                // A value of a non-string registry type, such as a DWORD, fails the cast with
                // InvalidCastException.
                displayName = (string)applicationKey.GetValue("DisplayName");
                displayVersion = (string)applicationKey.GetValue("DisplayVersion");
                installLocation = (string)applicationKey.GetValue("InstallLocation");

                // A missing value stays null and the ApplicationInfo constructor throws
                // ArgumentNullException, which the ArgumentException handler catches; the log then
                // shows "<null>" for that field.
                return new ApplicationInfo(
                    displayName,
                    displayVersion,
                    installLocation);
            }
            catch (UnauthorizedAccessException)
            {
                Trace.TraceWarning(string.Format(CultureInfo.CurrentCulture, "Unable to read data from uninstall key: ProductGuid={0}", applicationId));
            }
            catch (InvalidCastException)
            {
                Trace.TraceWarning(string.Format(CultureInfo.CurrentCulture, "Invalid data in uninstall key: ProductGuid={0}", applicationId));
            }
            catch (ArgumentException)
            {
                Trace.TraceWarning(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "Invalid uninstall key: ProductGuid={0}, DisplayName={1}, DisplayVersion={2}, InstallLocation={3}",
                        applicationId,
                        displayName ?? "<null>",
                        displayVersion ?? "<null>",
                        installLocation ?? "<null>"));
            }
            // Reached only after one of the handlers has logged a warning; the caller drops null
            // results.
            return null;
        }
        #endregion

        #region Installed files
        private string GetApplicationFilePath(string installPath)
        {
            // The executable name comes from the update information rather than being fixed here.
            var appPath = Path.Combine(installPath, UpdateInformation.ExeName);
            if (!_fileSystem.FileExists(appPath))
            {
                throw new FileNotFoundException(string.Format(CultureInfo.CurrentCulture,
                    Resources.ExceptionFileNotFound, appPath));
            }
            return appPath;
        }

        private void CheckNotInUseAndWritable(string installPath)
        {
            string appFilePath = GetApplicationFilePath(installPath);
            try
            {
                // Opening the file with no sharing and closing it at once shows that no other
                // process holds it and that it can be opened for writing.
                using (_fileSystem.OpenFileExclusive(appFilePath))
                {
                }
            }
            catch (IOException)
            {
                // An IOException, such as a sharing violation, means the application is in use;
                // any other failure, such as denied access, is reported as an unwritable folder.
                throw new InstallerException(Resources.ExceptionApplicationIsInUse);
            }
            catch (Exception)
            {
                throw new InstallerException(string.Format(CultureInfo.CurrentCulture, Resources.ExceptionCannotWriteInFolder, installPath));
            }
        }

        private void CheckVersion(string installPath)
        {
            string appFilePath = GetApplicationFilePath(installPath);
            ApplicationVersion installedVersion = _fileSystem.GetFileVersion(appFilePath);

            // The installed file version must equal the version the update targets; otherwise the
            // error shows both versions.
            if (!installedVersion.Equals(UpdateInformation.Version))
            {
                throw new InstallerException(string.Format(
                    CultureInfo.CurrentCulture, Resources.ExceptionVersionMismatch, installedVersion, UpdateInformation.Version));
            }
            // Service packs compare as case-insensitive ordinal strings: installed "SP2" against
            // update "SP1" gives a positive result and is rejected as newer, while "SP1" against
            // "SP2", or two equal values, pass. An installed version without a service pack skips
            // this check.
            if (installedVersion.ServicePack != null &&
                String.Compare(installedVersion.ServicePack, UpdateInformation.Version.ServicePack, StringComparison.OrdinalIgnoreCase) > 0)
            {
                throw new InstallerException(string.Format(
                    CultureInfo.CurrentCulture,
                    Resources.ExceptionNewerServicePackInstalled,
                    installedVersion.ToString(VersionFormat.ServicePack),
                    UpdateInformation.Version.ToString(VersionFormat.ServicePack)));
            }
        }

        private void ValidateInstalledLanguages(string path)
        {
            var installedLanguages = GetInstalledLanguages(path);
            if (!CheckLanguages(installedLanguages))
            {
                throw new InstallerException(Resources.ExceptionInstalledLanguageMismatch);
            }
        }

        private bool CheckLanguages(IList<string> installedLanguages)
        {
            // More installed languages than the update carries can never all be covered, so this
            // returns false early.
            if (installedLanguages.Count > UpdateInformation.Languages.Count)
            {
                return false;
            }
            // Every installed language must appear in the update's list: installed {nl, fr} with
            // update {nl, de, fr} passes, installed {uk} with update {nl} fails, and no installed
            // languages at all passes.
            foreach (string lang in installedLanguages)
            {
                if (!UpdateInformation.Languages.Contains(lang))
                {
                    return false;
                }
            }

            return true;
        }

        private IList<string> GetInstalledLanguages(string path)
        {
            var result = new List<string>();
            foreach (string lang in LanguageInfo.Languages)
            {
                string langPath = LanguageInfo.GetLanguagePath(path, lang);
                // A language counts as installed only when its folder exists and holds local.app,
                // local.rsc and report.app; a folder missing any of them is ignored.
                if (_fileSystem.DirectoryExists(langPath) &&
                    _fileSystem.FileExists(Path.Combine(langPath, "local.app")) &&
                    _fileSystem.FileExists(Path.Combine(langPath, "local.rsc")) &&
                    _fileSystem.FileExists(Path.Combine(langPath, "report.app")))
                {
                    result.Add(lang);
                }
            }
            return result;
        }
        #endregion
    }
}
