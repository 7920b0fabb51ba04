/*
 * Lists files as FileInfoInternal records and opens a stream for any one of them; the factory
 * interface hands out service instances.
 */
using System.Collections.Generic;
using System.IO;

namespace DraneTia.Installer.Pack.FileAccess
{
    internal interface IFileAccessService
    {
        IList<FileInfoInternal> GetFiles();

        Stream OpenFile(FileInfoInternal file);
    }

    internal interface IFileAccessServiceFactory
    {
        IFileAccessService Create();
    }
}
