/*
 * Backs a popup where the user enters an insurance amount for a shipping screen. The Insurance
 * property converts between that nullable amount and an Insurance object. The Save command rounds
 * the amount, publishes it with ShipScreenUniqueID on UpdateInsuranceEvent through the event
 * aggregator, and then closes the popup. Cancel and Clear both empty the amount, and Cancel also
 * sets WindowState to Closed.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Windows.Input;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.GUI.Events;
using PELVAVIO.Shipping.GUI.Views;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    public class InsurancePopupViewModel : PopupViewModelBase, IInsurancePopupViewModel
    {
        #region Injected Dependencies

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion

        #region Private Fields

        private string _ShipScreenUniqueID;
        private decimal? _Amount;

        #endregion

        #region Properties

        /// <summary>
        /// Save copies this unchanged into the published payload. Nothing in this class sets it, so
        /// the caller must assign it before Save runs.
        /// </summary>
        public string ShipScreenUniqueID
        {
            get { return _ShipScreenUniqueID; }
            set
            {
                _ShipScreenUniqueID = value;
                OnPropertyChanged("ShipScreenUniqueID");
            }
        }

        public InsurancePopupViewModel(IInsurancePopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, Resources.Insurance_Amount, "PELVAVIO Shipping", Resources.Insurance_Amount, PopupWindowState.Cancel)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;   
        }

        public decimal? Amount
        {
            get { return _Amount; }
            set
            {
                _Amount = value;
                OnPropertyChanged("Amount");
            }
        }

        public Insurance Insurance
        {
            get
            {
                // Builds a fresh Insurance object on every read, always enabled, and reports a
                // null Amount as 0.
                Insurance insurance = new Insurance();
                insurance.Enabled = true;
                insurance.Amount = Amount == null ? 0 : (decimal)Amount;
                return insurance;
            }

            set
            {
                // Zero, negative or missing amounts clear the field, so an Insurance with Amount 0
                // or -5 shows an empty box rather than a number.
                if (value == null || value.Amount <= 0)
                    Amount = null;
                else
                    Amount = value.Amount;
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
                    // Created on first access and then cached. Save must run before Cancel because
                    // Cancel clears Amount; if the two were swapped, the published amount would
                    // always be 0.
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
            // Math.Round with no mode rounds half to even, so 12.345 becomes 12.34 and 12.355
            // becomes 12.36. An empty amount is sent as 0.
            decimal popUpAmount = Amount.HasValue ? Math.Round(Amount.Value, 2) : decimal.Zero;

            InsurancePayload insurancePayload = new InsurancePayload();
            insurancePayload.ShippingViewUniqueID = ShipScreenUniqueID;
            insurancePayload.Amount = popUpAmount;

            _EventAggregator.GetEvent<UpdateInsuranceEvent>().Publish(insurancePayload);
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
            // Clearing before closing means a reopened popup starts blank unless Insurance is
            // assigned again.
            Clear();
            WindowState = PopupWindowState.Closed;
        }

        private RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                    _ClearCommand = new RelayCommand((param) => Clear(), (param) => true);
                return _ClearCommand;
            }
        }
        private void Clear()
        {
            Amount = null;
            
        }
        #endregion
    }
}
