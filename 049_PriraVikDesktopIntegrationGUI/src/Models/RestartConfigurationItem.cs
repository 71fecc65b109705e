/*
 * Adds a "Restart Clients" entry, with its image, to the integration wizard's configuration items.
 * Show resolves a ClientRestartPopupViewModel from the container and publishes it on the
 * OpenPopupWindow event, so the popup is opened by whatever subscribes to that event. Only the
 * event aggregator and the container are kept from the constructor arguments.
 */
using Microsoft.Practices.Prism.Events;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;

using PriraVik.DataHelper;
using PriraVik.DataHelper.ImportTemplate;

using PriraVik.Client.Infrastructure.IntegrationWizard;

using PriraVik.Desktop.Integration.GUI.ViewModels;

using Unity;

using Point = System.Windows.Point;


namespace PriraVik.Desktop.Integration.GUI.Models
{
    public class RestartConfigurationItem : IIntegrationWizardConfigItem
    {
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        public RestartConfigurationItem(IEventAggregator eventaggregator, IUnityContainer container, 
                                      ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            this._container = container;
            this._eventaggregator = eventaggregator;
        }
        #region IIntegrationWizardConfigItem Members

        public string ImagePackPath
        {
            // Pack URI of an image resource inside the PriraVik.Desktop.Integration.GUI assembly;
            // the path has to match where the image is compiled in.
            get { return "/PriraVik.Desktop.Integration.GUI;component/Views/Images/Reset40.png"; }
        }

        public string Name
        {
            get { return "Restart Clients"; }
        }

        public void Show()
        {
            // Resolved on each call, so every Show publishes whatever instance the container's
            // registration for this view model yields.
            var o = _container.Resolve<ClientRestartPopupViewModel>();    
            
            this._eventaggregator.GetEvent<OpenPopupWindow>().Publish(o);
        }

        #endregion
    }
}
