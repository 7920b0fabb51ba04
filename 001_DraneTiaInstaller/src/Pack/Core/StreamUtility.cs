using System.IO;

namespace DraneTia.Installer.Pack.Core
{
    static class StreamUtility
    {
        /// <summary>
        /// Copies until a read returns fewer than 1024 bytes.
        /// </summary>
        public static void CopyStream(Stream source, Stream output)
        {
            byte[] buffer = new byte[1024];

            int bytesRead;
            do
            {
                // A short read in the middle of a stream also ends the copy, since Read may return
                // fewer bytes than asked for.
                bytesRead = source.Read(buffer, 0, 1024);
                output.Write(buffer, 0, bytesRead);
            }
            while (bytesRead == 1024);
        }
    }
}
