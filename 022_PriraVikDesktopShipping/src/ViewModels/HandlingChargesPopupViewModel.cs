/*
 * Backs a popup, hidden at start, where one handling charge is entered, either fixed or variable,
 * for a shipment or for each package. The Charges property links this popup to the rest of the
 * program. Setting Charges resets the form through Clear, then loads the charge's level, kind and
 * amount into the bound flags and fields. Reading Charges builds a new HandlingCharge from those
 * same fields. SaveCommand reads Charges, publishes it on the shipment or package event chosen by
 * ShipmentEnabled, then hides the popup; CancelCommand only hides it, and ClearCommand empties the
 * kind and amounts.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Desktop.Shipping.Events;
using PriraVik.Desktop.Shipping.Views;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    public class HandlingChargesPopupViewModel : PopupViewModelBase, IHandlingChargesPopupViewModel
    {
        public enum LevelType
        {
            Package,
            Shipment
        }

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Choices offered for the variable charge kind; the constructor fills it with the two
        /// percentage-based types, and Clear resets VariableType to the first of them.
        /// </summary>
        private List<HandlingChargeTypes> _ChargeTypes;
        private LevelType _HandlingChargeApplicationType;

        private string _GroupBoxHeaderText;
        private bool _PackageEnabled;
        private bool _ShipmentEnabled;
        private bool _FixedEnabled;
        private bool _VariableEnabled;
        private decimal? _FixedAmount;
        private decimal? _VariableAmount;
        private HandlingChargeTypes _VariableType;

        private RelayCommand _SaveCommand;
        private RelayCommand _CancelCommand;
        private RelayCommand _ClearCommand;

        public HandlingChargesPopupViewModel(IHandlingChargesPopupView view, IEventAggregator eventaggregator, 
            IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) 
            : base(view, container, "Additional Handling Charges", "Shipping", "AdditionalHandlingCharges", PopupWindowState.Hidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Only the percentage-based kinds are listed, because a fixed charge is chosen through
            // FixedEnabled rather than picked from this list.
            List<HandlingChargeTypes> chargetypes = new List<HandlingChargeTypes>();
            chargetypes.Add(HandlingChargeTypes.VariableHandlingChargeBasedOnPercentageOfGrossTransportationCharge);
            chargetypes.Add(HandlingChargeTypes.VariableHandlingChargeBasedOnPercentageOfNetCharge);

            ChargeTypes = chargetypes;
        }
        public List<HandlingChargeTypes> ChargeTypes
        {
            get
            {
                return _ChargeTypes;
            }
            set
            {
                _ChargeTypes = value;
                OnPropertyChanged("ChargeTypes");
            }
        }
        public LevelType HandlingChargeApplicationType
        {
            get
            {
                return _HandlingChargeApplicationType;
            }
            set
            {
                _HandlingChargeApplicationType = value;
                OnPropertyChanged("HandlingChargeApplicationType");
            }
        }
        public string GroupBoxHeaderText
        {
            get
            {
                return _GroupBoxHeaderText;
            }
            set
            {
                _GroupBoxHeaderText = value;
                OnPropertyChanged("GroupBoxHeaderText");
            }
        }
        /// <summary>
        /// Turning this on also retitles the group box; turning it off leaves the header text as it
        /// was.
        /// </summary>
        public bool PackageEnabled
        {
            get
            {
                return _PackageEnabled;
            }
            set
            {
                _PackageEnabled = value;
                OnPropertyChanged("PackageEnabled");
                if(value)
                    GroupBoxHeaderText = "Per Package Handling Charges";
            }
        }
        /// <summary>
        /// Same as PackageEnabled: only a true value changes the header, here to the shipment text.
        /// </summary>
        public bool ShipmentEnabled
        {
            get
            {
                return _ShipmentEnabled;
            }
            set
            {
                _ShipmentEnabled = value;
                OnPropertyChanged("ShipmentEnabled");
                if (value)
                    GroupBoxHeaderText = "Shipment Handling Charges";
            }
        }

        /// <summary>
        /// Reading builds a new HandlingCharge each time, so the caller gets a snapshot that later
        /// edits in the popup do not reach.
        /// </summary>
        public HandlingCharge Charges
        {
            get
            {
                HandlingCharge h = new HandlingCharge();
                // Shipment level wins whenever ShipmentEnabled is set; every other state,
                // including neither flag set, yields Package.
                if(ShipmentEnabled)
                    h.ApplicationPoint = HandlingChargeApplicationPoint.Shipment;
                else
                    h.ApplicationPoint = HandlingChargeApplicationPoint.Package;

                // IsEnabled is true even when neither amount is filled in; in that case Amount and
                // ChargeType keep whatever values a new HandlingCharge starts with.
                h.IsEnabled = true;

                // A fixed amount is always sent as FixedHandlingCharge.
                if (FixedEnabled && FixedAmount.HasValue)
                {
                    h.Amount = FixedAmount.Value;
                    h.ChargeType = HandlingChargeTypes.FixedHandlingCharge; 
                }
                // Checked after the fixed branch, so when both kinds are enabled with amounts the
                // variable values overwrite the fixed ones: fixed 5 and variable 2 give ChargeType
                // = VariableType and Amount = 2.
                if (VariableEnabled && VariableAmount.HasValue)
                {
                    h.ChargeType = VariableType;
                    h.Amount = VariableAmount.Value;
                }
                return h;
            }
            set
            {
                // Clear runs first so values from an earlier charge never mix with the new one,
                // and a null value leaves the form blank.
                Clear();

                if (value == null)
                    return;

                // Package turns ShipmentEnabled off before PackageEnabled on, so the header ends
                // as the per-package text; any other application point only sets ShipmentEnabled
                // and leaves PackageEnabled as it was.
                if (value.ApplicationPoint == HandlingChargeApplicationPoint.Package)
                {
                    ShipmentEnabled = false;
                    PackageEnabled = true;
                }
                else
                    ShipmentEnabled = true;

                // Only the fixed type and the two percentage types are loaded; any other charge
                // type falls to default, leaving both kinds off with the empty amounts Clear set.
                switch (value.ChargeType)
                {
                    case HandlingChargeTypes.FixedHandlingCharge:
                        FixedEnabled = true;
                        FixedAmount = value.Amount;
                        break;
                    case HandlingChargeTypes.VariableHandlingChargeBasedOnPercentageOfGrossTransportationCharge:
                    case HandlingChargeTypes.VariableHandlingChargeBasedOnPercentageOfNetCharge:
                        {
                            VariableEnabled = true;
                            VariableAmount = value.Amount;
                            VariableType = value.ChargeType;
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Resets the charge kind and amounts but not the Package or Shipment choice or the header
        /// text.
        /// </summary>
        private void Clear()
        {
            // FocusStart goes false before the reset and true after it, so the final write is
            // always a change from false to true.
            FocusStart = false;
            FixedAmount = null;
            FixedEnabled = false;
            VariableEnabled = false; 
            VariableAmount = null;
            // Reset to the first variable type so the type selector always holds one of the ChargeTypes
            // entries.
            VariableType = HandlingChargeTypes.VariableHandlingChargeBasedOnPercentageOfGrossTransportationCharge; 
            FocusStart = true;
        }

        public bool FixedEnabled
        {
            get
            {
                return _FixedEnabled;
            }
            set
            {
                _FixedEnabled = value;
                OnPropertyChanged("FixedEnabled");
            }
        }
        public bool VariableEnabled
        {
            get
            {
                return _VariableEnabled;
            }
            set
            {
                _VariableEnabled = value;
                OnPropertyChanged("VariableEnabled");
            }
        }
        public decimal? FixedAmount
        {
            get
            {
                return _FixedAmount;
            }
            set
            {
                _FixedAmount = value;
                OnPropertyChanged("FixedAmount");
            }
        }
        public decimal? VariableAmount
        {
            get
            {
                return _VariableAmount;
            }
            set
            {
                _VariableAmount = value;
                OnPropertyChanged("VariableAmount");
            }
        }

        public HandlingChargeTypes VariableType
        {
            get
            {
                return _VariableType;
            }
            set
            {
                _VariableType = value;
                OnPropertyChanged("VariableType");
            }
        }

        /// <summary>
        /// Built on first read and reused afterwards; its can-execute is always true, so the
        /// command itself never disables Save.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        // The event is picked by the same flag the Charges getter uses for
                        // ApplicationPoint, so the published charge's level always matches the
                        // event it travels on.
                        if (ShipmentEnabled)
                        {
                            _EventAggregator.GetEvent<UpdateShipmentHandlingCharges>().Publish(Charges);
                        }
                        else
                        {
                            _EventAggregator.GetEvent<UpdatePackageHandlingCharges>().Publish(Charges);
                        }

                        WindowState = PopupWindowState.Hidden;
                    }, param => true);
                }
                return _SaveCommand;
            }
        }
        /// <summary>
        /// Hides without publishing and without clearing, so nothing is sent and the fields keep
        /// what was entered.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                   _CancelCommand = new RelayCommand(param =>
                   {
                       WindowState = PopupWindowState.Hidden;
                   }, param => true);
                }
                return _CancelCommand;
            }
        }

        /// <summary>
        /// Runs the same Clear the Charges setter uses, keeping the level choice.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                   _ClearCommand = new RelayCommand(param =>
                   {
                       Clear();
                   }, param => true);
                }
                return _ClearCommand;
            }
        }




    }
}
