/*
 * Opens the account popup for a first-time setup. It resolves a fresh AccountPopupViewModel from
 * the Unity container and marks it to close once an account is added and to run as a new install.
 * It then publishes the view model on the OpenPopupWindow event, and whatever subscribes displays
 * it.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Databases.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Databases.Models
{
    public class AddAccountShow : IAddAccountDatabaseItem
    {
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;

        public AddAccountShow(IEventAggregator eventaggregator, IUnityContainer container,
                         ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _eventaggregator = eventaggregator;
            _container = container;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }

        /// <summary>
        /// Show Add Account
        /// </summary>
        public void ShowAddAccountScreen()
        {
           var viewModel = _container.Resolve<AccountPopupViewModel>();
            // Both flags are set before publishing, so the popup already carries them when a
            // subscriber shows it.
            viewModel.CloseOnAdd = true;
            viewModel.NewInstall = true;

            _eventaggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
        }

    }
}
