/*
 * Marks controls that can reapply their localized resources on demand.
 */
namespace DraneTia.Installer.SPInstaller.Controls
{
    public interface ILanguageAwareControl
    {
        void ApplyResources();
    }
}
