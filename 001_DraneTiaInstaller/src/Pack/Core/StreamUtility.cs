using System.IO;

namespace DraneTia.Installer.Pack.Core
{
    static class StreamUtility
    {
        /// <summary>
        /// Copies until a read returns no bytes, the end of the source.
        /// </summary>
        public static void CopyStream(Stream source, Stream output)
        {
            byte[] buffer = new byte[1024];

            int bytesRead;
            do
            {
                // Read may return fewer bytes than asked for before the end, so only 0 ends the copy.
                bytesRead = source.Read(buffer, 0, 1024);
                output.Write(buffer, 0, bytesRead);
            }
            while (bytesRead > 0);
        }
    }
}
