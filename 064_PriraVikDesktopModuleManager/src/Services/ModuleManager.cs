/*
 * Opens the module manager window. OpenManager resolves a ModuleManagerPopupViewModel from the
 * container and publishes it through OpenPopupWindow, leaving the display to whichever subscriber
 * handles that event. The injected logger and security permissions are stored, but OpenManager
 * uses only the container and event aggregator.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.ModuleManager.Models;
using PriraVik.Desktop.ModuleManager.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.ModuleManager.Services
{
    public class ModuleManager : IModuleManager
    {

        private IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;

        public ModuleManager(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public void OpenManager()
        {
            ModuleManagerPopupViewModel vm = _Container.Resolve<ModuleManagerPopupViewModel>();
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
        }
    }
}
