/*
 * Prism events that signal reloads of the module list and catalog, a repository location change
 * and the start of a module install. All carry strings except the location change, whose payload
 * class has no members and acts only as a signal.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.ModuleManager.Events
{
    #region module settings changed

    public class ReloadCustomModuleListEvent : CompositePresentationEvent<string>
    {
        public ReloadCustomModuleListEvent() { }
    }

    #endregion

    #region settings reloaded

    public class ReloadModuleCatalog : CompositePresentationEvent<string>
    {
        public ReloadModuleCatalog() { }
    }

    #endregion

    public class RepositoryChangedLocationEvent : CompositePresentationEvent<RepositoryChangedLocationPayload>
    {
        public RepositoryChangedLocationEvent() { }
    }

    public class RepositoryChangedLocationPayload
    {
        public RepositoryChangedLocationPayload() { }
    }


    public class StartedToInstallModule : CompositePresentationEvent<string>
    {
        public StartedToInstallModule() { }
    }

}
