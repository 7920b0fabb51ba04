/*
 * Declares the kernel32 GetPrivateProfileString import, marshalled as Unicode, for reading INI
 * settings.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;

namespace DraneTia.Installer.SPInstaller.Windows
{
    internal static class NativeMethods
    {
        /// <summary>
        /// Writes at most nSize characters into lpReturnedString and returns how many were copied
        /// without the terminating null; lpDefault is returned when the key is absent, and
        /// SetLastError lets Marshal.GetLastWin32Error report failures.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA5122:PInvokesShouldNotBeSafeCriticalFxCopRule")]
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError=true)]
        public static extern int GetPrivateProfileString(String lpAppName, String lpKeyName, String lpDefault, StringBuilder lpReturnedString, UInt32 nSize, string lpFileName);
    }
}
