using Microsoft.Practices.Prism.Events;
using Unity;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.GUI.ViewModels;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;

namespace PELVAVIO.Shipping.GUI.Services
{
    /// <summary>
    /// Implements methods for showing the required New Install UI elements.
    /// </summary>
    public class NewInstallViews : INewInstallGUIModules
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:PELVAVIO.Shipping.GUI.Services.NewInstallViews" /> class.
        /// </summary>
        public NewInstallViews(IEventAggregator eventaggregator, IUnityContainer container)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
        }

        /// <summary>
        /// Shows the service explorer.
        /// </summary>
        public void ShowServices()
        {
            // The popup is not opened here. The view model is published on OpenPopupWindow, and
            // whichever subscriber handles that event shows it.
            var viewmodel = _Container.Resolve<EditServiceTypeListsPopupViewModel>();
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(viewmodel);
        }

        /// <summary>
        /// Shows the settings popup.
        /// </summary>
        public void ShowSettings()
        {
            // Same pattern as ShowServices: resolve the view model, then publish it for the popup
            // host.
            var viewmodel = _Container.Resolve<PELVAVIOSettingsPopupViewModel>();
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(viewmodel);
        }

        /// <summary>
        /// Shows the EDI setup popup.
        /// </summary>
        public void ShowEDISetup()
        {
            // Same pattern as ShowServices: resolve the view model, then publish it for the popup
            // host.
            var viewmodel = _Container.Resolve<EDIDropConfigurationPopupViewModel>();
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(viewmodel);
        }
    }
}
