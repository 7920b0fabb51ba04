/*
 * Reports, for a given install path, whether impersonation is used.
 */
using System.Diagnostics.CodeAnalysis;

namespace DraneTia.Installer.SPInstaller.Core
{
    internal interface IAvSystemInfo
    {
        bool IsUsingImpersonation(string installPath);
    }
}
