/*
 * Holds process-wide instances of the file-access factory, the file-access service and the file
 * system, each built on the first read of its property. The service getter goes through the
 * factory property, so a factory assigned before the first service read is the one used to create
 * it. Setters replace an instance outright, and assigning null makes the next read build a default
 * again.
 */
using DraneTia.Installer.Pack.FileAccess;

namespace DraneTia.Installer.Pack.Core
{
    static class ServiceLocator
    {
        private static IFileAccessServiceFactory _fileAccessServiceFactory;
        private static IFileAccessService _fileAccessService;
        private static IFileSystem _fileSystem;

        public static IFileAccessServiceFactory FileAccessServiceFactory
        {
            get
            {
                if (_fileAccessServiceFactory == null)
                {
                    _fileAccessServiceFactory = new FileAccessServiceFactory();
                }

                return _fileAccessServiceFactory;
            }

            set
            {
                _fileAccessServiceFactory = value;
            }
        }

        public static IFileAccessService FileAccessService
        {
            get
            {
                if (_fileAccessService == null)
                {
                    _fileAccessService = FileAccessServiceFactory.Create();
                }

                return _fileAccessService;
            }

            set
            {
                _fileAccessService = value;
            }
        }

        public static IFileSystem FileSystem
        {
            get
            {
                if (_fileSystem == null)
                {
                    _fileSystem = new FileSystem();
                }

                return _fileSystem;
            }

            set
            {
                _fileSystem = value;
            }
        }

        /// <summary>
        /// Clears all three instances, so the next read of each property builds a new default.
        /// </summary>
        public static void Reset()
        {
            _fileAccessServiceFactory = null;
            _fileAccessService = null;
            _fileSystem = null;
        }
    }
}
