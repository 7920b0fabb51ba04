/*
 * Signals package data that is missing or unreadable; FileAccessServiceFactory treats it as an
 * unpackaged exe and falls back to loose files.
 */
using System;
using System.Runtime.Serialization;

namespace DraneTia.Installer.Pack
{
    [Serializable]
    sealed class PackageException : Exception
    {
        public PackageException()
            : base()
        {
        }

        public PackageException(String message)
            : base(message)
        {
        }

        public PackageException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Needed by binary serialization of this [Serializable] type.
        /// </summary>
        private PackageException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
