/*
 * Adds the embedded-data details: the offset of the file's GUID in the exe, its compressed size,
 * and the GUID checked before decompressing; loose-file entries hold -1 for both numbers.
 */
using System;

namespace DraneTia.Installer.Pack
{
    [Serializable]
    sealed class FileInfoInternal : FileInfo
    {
        internal FileInfoInternal(string path, long length, bool overwriteExistingFile, long packagedSize, long position, Guid id)
            : base(path, length, overwriteExistingFile)
        {
            this.PackagedSize = packagedSize;
            this.Position = position;
            this.Id = id;
        }

        internal long PackagedSize { get; private set; }
        internal long Position { get; private set; }
        internal Guid Id { get; private set; }
    }
}
