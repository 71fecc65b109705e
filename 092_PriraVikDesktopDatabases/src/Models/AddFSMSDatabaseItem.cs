/*
 * Opens the FSMS view model as a popup. ShowAddAccountScreen resolves an FSMSViewModel from the
 * Unity container and publishes it through the OpenPopupWindow event, so whatever subscribes to
 * that event does the actual showing of the window.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Databases.ViewModels;
using PriraVik.Desktop.Databases.Views;
using PriraVik.BusinessObjects;
using System.Windows;
using PriraVik.Languages;
using PriraVik.Client.Infrastructure.DataProviders;
namespace PriraVik.Desktop.Databases.Models
{
    public class AddFSMSDatabaseItem : IAddFSMSDatabaseItem
    {
        IEventAggregator _eventaggregator;
        IUnityContainer _container;
        ILogger _logger;
        IUserSecurityPermissions _securityRegistry;

        public AddFSMSDatabaseItem(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _eventaggregator = eventaggregator;
            _container = container;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }
        /// <summary>
        /// Resolve is called on each invocation, so every call publishes the instance the container
        /// hands out at that moment. Nothing is returned, and any outcome of the popup travels only
        /// through the handlers of OpenPopupWindow.
        /// </summary>
        public void ShowAddAccountScreen()
        {
            FSMSViewModel vm = _container.Resolve<FSMSViewModel>();
            _eventaggregator.GetEvent<OpenPopupWindow>().Publish(vm);
        }
    }
}
