/*
 * Backs a cash-on-delivery popup that starts hidden. The view binds to its amount, collection type
 * and currency, and it passes them back in two ways: through the COD property or by publishing an
 * UpdateCODEvent on the event aggregator. The payload carries ShipScreenUniqueID, so callers set
 * it before Save runs. Saving publishes first and then runs Cancel, which clears the inputs and
 * hides the window. CurrencyTypes starts empty, so Clear resets the currency only after a caller
 * has filled that list.
 */
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security.Authentication;
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;
using System.Windows;
using PriraVik.BusinessObjects.PELVAVIO;
using PELVAVIO.Shipping.GUI.Events;
using PriraVik.Client.Infrastructure.Services;
using PELVAVIO.Shipping.GUI.Views;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    using PELVAVIO.Shipping.BusinessObjects.Enums;

    public class CODPopupViewModel : PopupViewModelBase, ICODPopupViewModel
    {

        #region Private Members

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Copied into each published UpdateCODPayload as ShippingViewUniqueID.
        /// </summary>
        private string _ShipScreenUniqueID;
        /// <summary>
        /// Null means no amount has been entered. Save and the COD getter both send it as 0.
        /// </summary>
        private decimal? _Amount;
        private ObservableCollection<CODCollectionType> _CollectionTypes;
        private CODCollectionType _CollectionType;
        private List<CountryCurrency> _CurrencyTypes;
        private CountryCurrency _CurrencyType;


        private RelayCommand _SaveCommand;
        private RelayCommand _CancelCommand;
        private RelayCommand _ClearCommand;

        #endregion

        #region Public Properties

        public string ShipScreenUniqueID
        {
            get { return _ShipScreenUniqueID; }
            set
            {
                _ShipScreenUniqueID = value;
                OnPropertyChanged("ShipScreenUniqueID");
            }
        }

        #endregion

        /// <summary>
        /// The base call gets the Cash_on_Delivery resource text twice plus a fixed caption, and it
        /// starts the popup in the Hidden state, so something else must show it.
        /// </summary>
        public CODPopupViewModel(ICODPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, PriraVik.Languages.Resources.Resources.Cash_on_Delivery, "PELVAVIO Shipping", PriraVik.Languages.Resources.Resources.Cash_on_Delivery, PopupWindowState.Hidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // CurrencyType starts as an empty CountryCurrency rather than null, so Save and the
            // COD getter pass a non-null currency until something assigns another one.
            CurrencyTypes = new List<CountryCurrency>();
            CurrencyType = new CountryCurrency();
            CollectionTypes = new ObservableCollection<CODCollectionType>();
            // Every CODCollectionType value is listed in the order Enum.GetValues returns them,
            // sorted by underlying value, and the first one becomes the default selection. The
            // Count check only matters for an enum with no members.
            foreach (var item in Enum.GetValues(typeof(CODCollectionType)))
                CollectionTypes.Add((CODCollectionType)item);
            if (CollectionTypes.Count > 0)
                CollectionType = CollectionTypes[0];
        }

        #region Public Properties
        public decimal? Amount
        {
            get { return _Amount; }
            set
            {
                _Amount = value;
                OnPropertyChanged("Amount");
            }
        }

        public ObservableCollection<CODCollectionType> CollectionTypes
        {
            get { return _CollectionTypes; }
            set
            {
                _CollectionTypes = value;
                OnPropertyChanged("CollectionTypes");
            }
        }

        public CODCollectionType CollectionType
        {
            get { return _CollectionType; }
            set
            {
                _CollectionType = value;
                OnPropertyChanged("CollectionType");
            }
        }

        public List<CountryCurrency> CurrencyTypes
        {
            get { return _CurrencyTypes; }
            set
            {
                _CurrencyTypes = value;
                OnPropertyChanged("CurrencyTypes");
            }
        }

        public CountryCurrency CurrencyType
        {
            get { return _CurrencyType; }
            set
            {
                _CurrencyType = value;
                OnPropertyChanged("CurrencyType");
            }
        }

        /// <summary>
        /// The getter builds a new COD on every read with Enabled set to true and a null Amount
        /// sent as 0. CollectionType is copied into it.
        /// </summary>
        public COD COD
        {
            get
            {
                var cod = new COD();
                cod.Enabled = true;
                cod.Value = new PELVAVIOMoney();
                cod.Value.Amount = Amount ?? 0;
                cod.Value.Currency = CurrencyType;
                cod.CollectionType = CollectionType;
                return cod;
            }
            // A null COD, or one without a Value, resets the form through Clear. Otherwise an
            // amount of zero or less leaves the current Amount in place; for example, an incoming
            // 0 keeps a typed 25. Currency and collection type are copied even if the currency is
            // null.
            set
            {
                if (value == null || value.Value == null)
                    Clear();
                else
                {
                    if (value.Value.Amount > 0)
                        Amount = value.Value.Amount;
                    CurrencyType = value.Value.Currency;
                    CollectionType = value.CollectionType;
                }
            }
        }

        #endregion

        #region Commands

        public System.Windows.Input.ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    // Save publishes before Cancel clears, so the payload holds the entered
                    // values. If the two calls were swapped, the amount would already be null and
                    // would be sent as 0. The can-execute lambdas of all three commands return
                    // true.
                    _SaveCommand = new RelayCommand((param) =>
                    {
                        Save();
                        Cancel();
                    }, (param) => true
                      );
                }
                return _SaveCommand;
            }
        }
        void Save()
        {
            // An empty amount is published as 0.00, the same default the COD getter uses.
            decimal amount = Amount.HasValue ? Amount.Value : 0.00M;
            _EventAggregator.GetEvent<UpdateCODEvent>().Publish(new UpdateCODPayload() { Amount = amount, CurrencyType = CurrencyType, ShippingViewUniqueID = ShipScreenUniqueID, CollectionType= CollectionType });
        }

        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand((param) =>
                    {
                        Cancel();
                    }, (param) => true
                      );
                }
                return _CancelCommand;
            }
        }
        void Cancel()
        {
            Clear();
            // Hiding goes through the WindowState property inherited from the popup base.
            WindowState = PriraVik.Client.Infrastructure.PopupWindowState.Hidden;
        }

        public System.Windows.Input.ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand((param) =>
                    {
                        Clear();
                    }, (param) => true
                      );
                }
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Only the amount and currency are reset, and the collection type keeps its last
        /// selection. If CurrencyTypes is empty, the current currency stays as it was.
        /// </summary>
        void Clear()
        {
            Amount = null;
            if (CurrencyTypes.Count > 0)
                CurrencyType = CurrencyTypes[0];
        }
        #endregion
        
        public void Dispose()
        {
            // Clear reads CurrencyTypes.Count, so Clear, Cancel and the commands that call them
            // depend on this list and should not run after Dispose.
            CurrencyTypes.Clear();
            CurrencyTypes = null;
        }
    }
}
