/*
 * Settings popup view model for the mock scale, built through the shared popup base with a fixed
 * title and the module name. The injected services are stored but not read here. Every settings
 * member is a stub: validation always reports no errors, saving is always allowed, and save, load,
 * clear and dispose do nothing.
 */
using PriraVik.Beacon.GUI.FakeScale.Views;
using PriraVik.Beacon.GUI.Models;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Scale.BusinessObjects.Services;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Beacon.GUI.FakeScale.ViewModels
{
    public class FakeScaleSettingsPopupViewModel : PriraVik.Client.Infrastructure.PopupViewModelBase, IFakeScaleSettingsPopupViewModel, IScaleSettingsSubControl
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Passes the view and container to the base, along with the title, the module name
        /// constant and the SINGLE window state.
        /// </summary>
        public FakeScaleSettingsPopupViewModel(IFakeScaleSettingsPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Fake Scale Testing", Models.ModuleName.Name, "SCREEN NAME CONSTANT NO MAGIC STRINGS!", PriraVik.Client.Infrastructure.PopupWindowState.SINGLE)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public string ValidationErrors { get { return ""; } }

        public bool CanSave { get { return true; } }

        public void SaveSettings()
        {
        }

        public void LoadSettings()
        {
        }

        public void Dispose()
        {
        }

        public void Clear()
        {
        }
    }
}
