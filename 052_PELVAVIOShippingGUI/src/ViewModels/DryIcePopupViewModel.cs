/*
 * Collects dry ice details for a shipping screen in a popup that starts minimized. The user edits
 * Weight and UNNumber through bound properties. SaveCommand publishes an UpdateDryIceEvent tagged
 * with ShipScreenUniqueID so the matching shipping screen can pick it up, then resets the fields
 * and minimizes the popup. The DryIce property gives a second way in and out: reading it builds a
 * fresh DryIce object from the current fields, and assigning it loads those fields, or clears them
 * when given null. Clearing restores the default UN number rather than leaving it empty.
 */
using System;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.GUI.Events;
using PELVAVIO.Shipping.GUI.Views;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    public class DryIcePopupViewModel : PopupViewModelBase, IDryIcePopupViewModel
    {
        #region Private Variables
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Identifies the shipping screen that owns this popup; Save copies it into every published
        /// payload as ShippingViewUniqueID.
        /// </summary>
        private string _ShipScreenUniqueID;
        #endregion

        #region Property declaration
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

        #region Constructor
        public DryIcePopupViewModel(IDryIcePopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, Resources.DryIce, "PELVAVIO Shipping", Resources.DryIce, PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Starts with the same default UN number that Clear and the DryIce setter fall back
            // to.
            UNNumber = "1845";
        }
        #endregion

        #region Properties
        /// <summary>
        /// Null means no weight was entered; both the DryIce getter and Save turn it into 0.
        /// </summary>
        private double? _Weight;
        public double? Weight
        {
            get { return _Weight; }
            set
            {
                _Weight = value;
                OnPropertyChanged("Weight");
            }
        }

        private string _UNNumber;
        public string UNNumber
        {
            get { return _UNNumber; }
            set
            {
                _UNNumber = value;
                OnPropertyChanged("UNNumber");
            }
        }
        #endregion

        #region Public Properties
        public DryIce DryIce
        {
            get
            {
                // A new object is built on each read, so changes made to the returned DryIce do
                // not flow back into this view model. Enabled is always true, and the weight goes
                // through decimal and is rounded to three places, so 2.34567 becomes 2.346.
                return new DryIce()
                {
                    Enabled = true,
                    Weight = Weight.HasValue ? Math.Round((decimal)Weight.Value, 3) : 0,
                    UNNumber = UNNumber
                };
            }
            set
            {
                if (value == null)
                    Clear();
                else
                {
                    // A null UN number on the incoming object falls back to the default.
                    UNNumber = value.UNNumber ?? "1845";
                    // A weight of zero or less leaves the current Weight untouched rather than
                    // clearing it.
                    if (value.Weight > 0)
                        Weight = Convert.ToDouble(value.Weight);
                }
            }
        }
        #endregion

        #region commands

        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(
                        param =>
                        {
                            // Save must run before Cancel, because Cancel clears Weight and
                            // UNNumber and the payload is built from them.
                            Save();
                            Cancel();
                        },
                        param => true
                    );
                }

                return _SaveCommand;
            }
        }
      
        private void Save()
        {
            
            // Rounds as a double here, unlike the decimal rounding in the DryIce getter; a null
            // weight is sent as 0.
            double weight = Weight.HasValue ? Math.Round(Weight.Value, 3) : 0;
            _EventAggregator.GetEvent<UpdateDryIceEvent>().Publish(new UpdateDryIcePayload { Weight = weight, UNNumber = UNNumber, ShippingViewUniqueID = ShipScreenUniqueID });
        }

        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                        param =>
                        {
                            Cancel();
                        },
                        param => true
                    );
                }

                return _CancelCommand;
            }
        }

        private void Cancel()
        {
            Clear();
            // Hides the popup by returning it to the minimized state the base constructor starts
            // it in.
            WindowState = PopupWindowState.Minimized;
        }

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                        param =>
                        {
                            Clear();
                        },
                        param => true
                    );
                }

                return _ClearCommand;
            }
        }

        private void Clear()
        {
            Weight = null;
            UNNumber = "1845";
        }       

        #endregion

        #region RelayCommands
        private RelayCommand _SaveCommand;
        private RelayCommand _CancelCommand;
        private RelayCommand _ClearCommand;
        #endregion

    }
}
