/*
 * Backs the map popup. The constructor passes its title and names to PopupViewModelBase, sets a
 * placeholder URL and publishes QuickLinksClosed; MapService then replaces URL with the generated
 * page path before opening the popup.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.DataLib;
using PriraVik.Client.Infrastructure.Adapters.DesktopEnvironment;
using PriraVik.Client.Infrastructure.Adapters.DialogWindow;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Dialog;
using PriraVik.Client.Infrastructure.Entities;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Model.WorkingModel;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Utilities;
using PriraVik.Client.Infrastructure.Utils;
using PriraVik.Desktop.Mapping.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Security;
using System.Windows;

namespace PriraVik.Desktop.Mapping.ViewModels
{
    public class MapAddressPopupViewModel : PopupViewModelBase, IMapAddressPopupViewModel, IViewModel
    {
        #region Instance Variables/Constructor
        /// <summary>
        /// The _ event aggregator
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// The _ container
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// The view parameter is typed as IMapAddressPopupView, which extends IView, so the cast
        /// keeps any non-null view. Each construction publishes QuickLinksClosed with "Mapping", so
        /// every resolve sends it once.
        /// </summary>
        public MapAddressPopupViewModel(IMapAddressPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view as IView, container, "Mapped Address", "Template Module", "MappedAddressItem", PopupWindowState.Normal)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            URL = "http://www.carrier.example";

            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("Mapping");
        }
        #endregion

        private string _URL;
        /// <summary>
        /// The setter raises a URL change notification on every assignment, even when the value is
        /// unchanged, so listeners hear of each assignment.
        /// </summary>
        public string URL
        {
            get { return _URL; }
            set { _URL = value; 
                OnPropertyChanged("URL");
            }
        }
    }
}
