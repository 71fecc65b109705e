/*
 * Backs a popup for choosing a lithium battery category for a shipping screen. The constructor
 * preselects Category1. The Save command copies ShipScreenUniqueID and the chosen Category into a
 * LithiumPayload, publishes it on UpdateLithiumBatteryEvent through the event aggregator, and then
 * closes the popup through Cancel.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Windows;
using System.Windows.Input;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.GUI.Events;
using PELVAVIO.Shipping.GUI.Views;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    public class LithiumBatteryPopupViewModel : PopupViewModelBase, ILithiumBatteryPopupViewModel
    {        
        #region Injected Dependencies
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        #endregion

        #region Private Fields

        private string _ShipScreenUniqueID;
        private LithiumBatteryCategories _Category;

        #endregion

        #region Properties

        public string ShipScreenUniqueID
        {
            get { return _ShipScreenUniqueID; }
            set
            {
                _ShipScreenUniqueID = value;
                OnPropertyChanged("ShipScreenUniqueID");
            }
        }

        public LithiumBatteryPopupViewModel(ILithiumBatteryPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, Resources.Lithium_Battery_Category, "PELVAVIO Shipping", Resources.Lithium_Battery_Category, PopupWindowState.Cancel)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Sets the default through the property so bindings receive a change notification.
            // Without this line the field would hold whichever enum member has the value 0.
            Category = LithiumBatteryCategories.Category1;
        }

        /// <summary>
        /// Raises a change notification on every set, even when the new value equals the old one.
        /// </summary>
        public LithiumBatteryCategories Category
        {
            get { return _Category; }
            set
            {
                _Category = value;
                OnPropertyChanged("Category");
            }
        }

        #endregion

        #region Commands


        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    // Created once on first access and then cached. Save runs before Cancel, so
                    // the payload is published before WindowState changes to Closed.
                    _SaveCommand = new RelayCommand(
                        (param) =>
                        {
                            Save();
                            Cancel();
                        },
                        (param) => true // No validation.  Still need to add to command binding so that we can call the Save method. This is the "CanExecute" method. 
                        );
                }

                return _SaveCommand;
            }
        }

        private void Save()
        {
            LithiumPayload payload = new LithiumPayload();
            // The ID is copied as-is, so if it was never assigned the payload carries null.
            payload.ShippingViewUniqueID = ShipScreenUniqueID;
            payload.Category = Category;

            _EventAggregator.GetEvent<UpdateLithiumBatteryEvent>().Publish(payload);
        }

        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                    _CancelCommand = new RelayCommand((param) => Cancel(), (param) => true);
                return _CancelCommand;
            }
        }
        private void Cancel()
        {
            // Unlike the insurance popup, Cancel resets nothing here, so the last chosen Category
            // stays on this instance if the popup is shown again.
            WindowState = PopupWindowState.Closed;
        }

        #endregion
    }
}
