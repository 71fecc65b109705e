/*
 * Shows a list of locations in a popup and sends the one the user picks back to the
 * hold-at-location form. The popup starts closed. HoldAtLocationViewModel resolves it from the
 * container, assigns Locations with the lookup results, and opens it through OpenPopupWindow.
 * Choosing an entry publishes that location on SendLocationToHALFormEvent and closes the popup.
 * The form receives the event in its SetLocation handler.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Shipping.Events;
using PriraVik.Desktop.Shipping.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    public class HoldAtLocationSelectionWindowPopupViewModel : PopupViewModelBase, IHoldAtLocationSelectionWindowPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        private List<PriraVikLocation> _Location;
        /// <summary>
        /// Filled by the caller before the popup is opened. The setter raises change notification
        /// so a list bound to it shows the new results.
        /// </summary>
        public List<PriraVikLocation> Locations
        {
            get { return _Location; }
            set
            {
                _Location = value;
                OnPropertyChanged("Locations");
            }
        }

        #region << Constructors >>
        /// <summary>
        /// Passes the title "Select Location" and an initial Closed state to the base class. The
        /// popup becomes visible only when another view model opens it.
        /// </summary>
        public HoldAtLocationSelectionWindowPopupViewModel(IHoldAtLocationSelectionWindowPopupView view,
                                                           IEventAggregator eventaggregator,
                                                           IUnityContainer container,
                                                           ILogger logger,
                                                           IUserSecurityPermissions securityRegistry) : base(view, container, "Select Location", "Shipping", "HoldAtPriraVikLocationSelectionWindow", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion

        #region Command SelectCommand
        private RelayCommand _SelectCommand;

        public ICommand SelectCommand
        {
            get
            {
                // The command is built on first read and cached in _SelectCommand. Its CanExecute
                // predicate returns true for every parameter.
                if (_SelectCommand == null)
                {
                    // Only a PriraVikLocation parameter is acted on; any other value, including
                    // null, leaves the popup open and publishes nothing.
                    _SelectCommand = new RelayCommand(new Action<object>((param) =>
                    {
                        if (param is PriraVikLocation)
                        {
                            // The form's subscriber copies this location's fields into its own
                            // HoldAtLocation.
                            _EventAggregator.GetEvent<SendLocationToHALFormEvent>().Publish(param as PriraVikLocation);
                            // The popup closes only after the event is published, so the form
                            // already holds the chosen location.
                            WindowState = PopupWindowState.Closed;
                        }
                    }), new Predicate<object>((param) => { return true; }));
                }
                return _SelectCommand;
            }
        }
        #endregion

    }
}
