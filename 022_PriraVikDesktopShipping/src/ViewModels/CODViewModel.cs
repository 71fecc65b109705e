/*
 * Backs the collect-on-delivery popup. It edits a COD model whose State and Country are string
 * codes, and keeps the State and Country selection objects in step with those codes in both
 * directions. Choosing a remittance sender copies that sender's address onto the model. Closing
 * publishes the model's business COD through the event aggregator. The States and Countries lists
 * must be assigned before the model raises State or Country changes or a sender is chosen, because
 * the lookups and fallbacks index into them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections.ObjectModel;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;

using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;

using PriraVik.Desktop.Shipping.Views;
using PriraVik.Desktop.Shipping.Events;
using PriraVik.Desktop.Shipping.BusinessServices;

using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Desktop.Shipping.Models;
using COD = PriraVik.Desktop.Shipping.Models.COD;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    /// <summary>
    /// Hidden popup view model; the base constructor gets the title and area strings and starts the
    /// window in the Hidden state.
    /// </summary>
    public class CODViewModel : PopupViewModelBase, ICODViewModel
    {
        #region Private Members
        /// <summary>
        /// Model being edited; the COD setter moves the PropertyChanged subscription whenever this
        /// is replaced.
        /// </summary>
        private COD _COD;

        /// <summary>
        /// Toggled false then true after a sender fill; the setter notifies even when the value is
        /// unchanged, so each toggle reaches the binding.
        /// </summary>
        private bool _FocusDepartment = false;


        IEventAggregator _eventaggregator;
        IUnityContainer _container;
        ILogger _logger;
        IUserSecurityPermissions _securityRegistry;

        private List<CODCollectionType> _collectionTypes;
        private List<CODAddFreightCharges> _ChargeTypes;

        /// <summary>
        /// Always starts with a blank-code "Select State" placeholder; see the States setter.
        /// </summary>
        private List<State> _States;

        private bool _FeePayorVisible;
        private ObservableCollection<CODFeePayorLTL> _LTLFeePayorTypes;

        /// <summary>
        /// Selected State object; its Code mirrors COD.State.
        /// </summary>
        private State _State;

        private List<Sender> _Senders;
        /// <summary>
        /// Compared with EmptySender by DatabaseID, not by reference.
        /// </summary>
        private Sender _SelectedSender;

        private Country _Country;
        /// <summary>
        /// Unlike States, this list gets no placeholder entry.
        /// </summary>
        private List<Country> _Countries;

        #endregion

        #region Public Members
        public bool FocusDepartment
        {
            get { return _FocusDepartment; }
            set
            {
                _FocusDepartment = value;
                OnPropertyChanged("FocusDepartment");
            }
        }

        public bool FeePayorVisible
        {
            get { return _FeePayorVisible; }
            set
            {
                _FeePayorVisible = value;
                OnPropertyChanged("FeePayorVisible");
            }
        }
        public ObservableCollection<CODFeePayorLTL> LTLFeePayorTypes
        {
            get { return _LTLFeePayorTypes; }
            set
            {
                _LTLFeePayorTypes = value;
                OnPropertyChanged("LTLFeePayorTypes");
            }
        }

        /// <summary>
        /// Writes the selected code onto the model, or "" when cleared. If the model then raises a
        /// State change, the handler sees State.Code already equals COD.State and does nothing, so
        /// the two setters do not loop.
        /// </summary>
        public State State
        {
            get
            {
                return _State;
            }
            set
            {
                _State = value;
                if (COD != null)
                {
                    if (value == null)
                        COD.State = "";
                    else
                        COD.State = value.Code;
                }
                OnPropertyChanged("State");
            }
        }
        /// <summary>
        /// Getter returns a fresh business COD while no model exists; otherwise it returns the
        /// model's CODValue. The setter wraps the value in a new model and routes it through the
        /// COD setter, and null becomes an empty model.
        /// </summary>
        public PriraVik.BusinessObjects.Shipping.COD CODItem
        {
            get
            {
                if (COD == null)
                    return new PriraVik.BusinessObjects.Shipping.COD();
                else
                    return COD.CODValue;
            }
            set
            {
                if (value == null)
                    COD = new COD();
                else
                {
                    var myCOD = new COD();
                    myCOD.CODValue = value;

                    COD = myCOD;
                }
            }
        }
        /// <summary>
        /// Unsubscribes from the old model first, so a replaced model can no longer drive State or
        /// Country here. It stores a new COD for null and the result of value.CloneObject()
        /// otherwise, notifies, then subscribes to the stored instance.
        /// </summary>
        public COD COD
        {
            get { return _COD; }
            set
            {
                if (_COD != null)
                    _COD.PropertyChanged -= _COD_PropertyChanged;
                if (value == null)
                    _COD = new COD();
                else
                    _COD = value.CloneObject();
                OnPropertyChanged("COD");
                if (_COD != null)
                    _COD.PropertyChanged += _COD_PropertyChanged;
            }
        }
        /// <summary>
        /// Reacts only when the model's code disagrees with the current selection. A null code
        /// falls back to the first list entry, which is the placeholder for States and the lowest
        /// code for Countries. Example: COD.State "tx" with State "CA" calls SetState("tx"), which
        /// selects the single "TX" entry.
        /// </summary>
        private void _COD_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "State")
            {
                if (State == null || State.Code != COD.State)
                {
                    if (COD.State == null)
                        State = States[0];
                    else
                        SetState(COD.State);
                }
            }
            if (e.PropertyName == "Country")
            {
                if (Country == null || Country.Code != COD.Country)
                {
                    if (COD.Country == null)
                        Country = Countries[0];
                    else
                        SetCountry(COD.Country);
                }
            }
        }

        /// <summary>
        /// List of States
        /// </summary>
        public List<State> States
        {
            get
            {
                return _States;
            }
            set
            {
                // Rebuilds the list on every set: the placeholder goes first, then the given
                // states ordered by Code. Null input leaves only the placeholder, and a blank code
                // makes SetState("") select it.
                _States = new List<State>();
                _States.Add(new State("", "Select State", "US"));
                if (value != null)
                {
                    foreach (var tem in value.OrderBy<State, string>(k => k.Code))
                    {
                        _States.Add(tem);
                    }
                }
                OnPropertyChanged("States");
            }
        }
        /// <summary>
        /// List of ChargeTypes
        /// </summary>
        public List<CODAddFreightCharges> ChargeTypes
        {
            get { return _ChargeTypes; }
            set
            {
                _ChargeTypes = value;
                OnPropertyChanged("ChargeTypes");
            }
        }
        /// <summary>
        /// List of CollectionTypes
        /// </summary>
        public List<CODCollectionType> CollectionTypes
        {
            get { return _collectionTypes; }
            set
            {
                _collectionTypes = value;
                OnPropertyChanged("CollectionTypes");
            }
        }
        /// <summary>
        /// List of all Senders
        /// </summary>
        public List<Sender> Senders
        {
            get { return _Senders; }
            set
            {
                // Adds each sender's CloneObject() result, ordered by Name, then puts a
                // placeholder at index 0 and selects it. Selecting the placeholder leaves the
                // model's address untouched.
                _Senders = new List<Sender>();
                foreach (var temsender in value.OrderBy<Sender, string>(k => k.Name).ToList())
                {
                    _Senders.Add(temsender.CloneObject());
                }
                _Senders.Insert(0, EmptySender);
                OnPropertyChanged("Senders");

                SelectedSender = EmptySender;
            }
        }
        /// <summary>
        /// Get and Set the selected remittance address sender
        /// </summary>
        public Sender SelectedSender
        {
            get { return _SelectedSender; }
            set
            {
                // Only a real sender changes the model. Null or the placeholder, recognised by its
                // DatabaseID, only updates the selection.
                _SelectedSender = value;
                OnPropertyChanged("SelectedSender");
                if (_SelectedSender != null && _SelectedSender.DatabaseID != EmptySender.DatabaseID)
                {
                    // Blanks every address field and resets State to the placeholder and Country
                    // to "US" before copying. A sender value that SetState or SetCountry cannot
                    // match therefore leaves the blank or default selection instead of the
                    // previous sender's.
                    COD.Address1 = "";
                    COD.Address2 = "";
                    COD.City = "";
                    COD.Company = "";
                    COD.Contact = "";
                    COD.PostalCode = "";
                    SetState("");
                    COD.Telephone = "";                    
                    SetCountry("US");

                    FocusDepartment = false;

                    COD.Address1 = _SelectedSender.Address1;
                    COD.Address2 = _SelectedSender.Address2;
                    COD.City = _SelectedSender.City;
                    COD.Company = _SelectedSender.Company;
                    COD.Contact = _SelectedSender.Contact;
                    COD.PostalCode = _SelectedSender.PostalCode;
                    SetState(_SelectedSender.State);
                    // Telephone is the clean number followed directly by the clean extension, e.g.
                    // "5551234567" and "12" give "555123456712".
                    COD.Telephone = _SelectedSender.PhoneNumber.CleanPhoneNumber + _SelectedSender.PhoneNumber.CleanExtension;                    
                    SetCountry(_SelectedSender.Country);
                    FocusDepartment = true;
                }
            }
        }
        /// <summary>
        /// Get and Set the Country
        /// </summary>
        public Country Country
        {
            get
            {
                return _Country;
            }
            set
            {
                _Country = value;
                if (COD != null)
                {
                    if (value == null)
                        COD.Country = "";
                    else
                        COD.Country = value.Code;
                }
                OnPropertyChanged("Country");
            }
        }
        /// <summary>
        /// List of Countries
        /// </summary>
        public List<Country> Countries
        {
            get { return _Countries; }
            set
            {
                // Rebuilt on every set, ordered by Code; null input leaves the list empty.
                _Countries = new List<Country>();
                if (value != null)
                {
                    foreach (var tem in value.OrderBy<Country, string>(k => k.Code))
                    {
                        _Countries.Add(tem);
                    }
                }
                OnPropertyChanged("Countries");
            }
        }
        /// <summary>
        /// Case-insensitive on the caller's side only: the code is upper-cased before comparison,
        /// so list codes are expected in upper case. Selects only when exactly one entry matches;
        /// zero or duplicate matches keep the current selection.
        /// </summary>
        private void SetState(string code)
        {
            if (States.Count(k => k.Code == code.ToUpper()) == 1)
            {
                State = States.Single(k => k.Code == code.ToUpper());
            }
        }
        /// <summary>
        /// Same rule as SetState: exactly one upper-case match, or no change.
        /// </summary>
        private void SetCountry(string code)
        {
            if (Countries.Count(k => k.Code == code.ToUpper()) == 1)
            {
                Country = Countries.Single(k => k.Code == code.ToUpper());
            }
        }
        /// <summary>
        /// Blank Sender Item
        /// </summary>
        public Sender EmptySender
        {
            // Builds a new instance on every call, so callers compare it by DatabaseID, never by
            // reference.
            get
            {
                var emptySender = new Sender();
                emptySender.DatabaseID = -15000;
                emptySender.Name = "Select Remittance Address";
                return emptySender;
            }
        }
        #endregion
        #region Constructor
        /// <param name="view">The COD view</param>
        /// <param name="eventAggregator">The system wide EventAggregator instance</param>
        /// <param name="container">The IUnityContainer object that is being used.</param>
        /// <param name="logger"> The ILogger to be used for logging </param>
        public CODViewModel(ICODView view, IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Collect On Delivery", "Shipping", "COD", PopupWindowState.Hidden)
        {
            _eventaggregator = eventAggregator;
            _container = container;
            _logger = logger;
            _securityRegistry = securityRegistry;

            // Lists every CODAddFreightCharges value in the order Enum.GetValues returns them.
            ChargeTypes = new List<CODAddFreightCharges>();
            foreach (var item in Enum.GetValues(typeof(CODAddFreightCharges)))
                ChargeTypes.Add((CODAddFreightCharges)item);

            // Lists every CODFeePayorLTL value the same way, in an observable collection.
            LTLFeePayorTypes = new ObservableCollection<CODFeePayorLTL>();
            foreach (var item in Enum.GetValues(typeof(CODFeePayorLTL)))
                LTLFeePayorTypes.Add((CODFeePayorLTL)item);

            // Listens to its own notifications so the WindowState change below can resync
            // selections.
            PropertyChanged += CODViewModel_PropertyChanged;
        }

        /// <summary>
        /// When the popup opens, realign the State and Country selections with the codes stored on
        /// the model.
        /// </summary>
        private void CODViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Runs only on the transition to Open. The model may have been replaced while hidden,
            // and its codes are re-matched then; a code with no unique match keeps the old
            // selection.
            if (e.PropertyName == "WindowState")
            {
                if (WindowState == PopupWindowState.Open)
                {
                    if (COD != null)
                    {
                        SetState(COD.State);
                        SetCountry(COD.Country);
                    }
                }
            }
        }
        #endregion

        #region Public Commands

        #region CloseCommand
        /// <summary>
        /// Created lazily on first access and reused afterwards; always executable.
        /// </summary>
        RelayCommand _CloseCommand;
        /// <summary>
        /// Command to Close The window and Raise the event to update the values
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(
                                  param => {
                                      // Takes the model's CODValue, or a fresh COD if there is no
                                      // model, and marks it enabled. UpdateCODEvent subscribers
                                      // receive it before the window closes.
                                      var cod = CODItem;
                                      cod.IsEnabled = true;
                                      _eventaggregator.GetEvent<UpdateCODEvent>().Publish(cod);
                                      WindowState = PopupWindowState.Closed;
                                  },
                                  param => true
                              );
                }
                return _CloseCommand;
            }
        }
        #endregion

        #region Clear Command
        RelayCommand _ClearCommand;
        /// <summary>
        /// Command to clear the entered values
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                                  param => {
                                      // FocusStart drops to false and returns to true around the
                                      // model swap, so a focus binding sees a new true after the
                                      // reset.
                                      FocusStart = false;
                                      // Goes through the COD setter, so the empty model gets the
                                      // change subscription and the old one loses it.
                                      COD = new COD();
                                      FocusStart = true;
                                  },
                                  param => true
                              );
                }
                return _ClearCommand;
            }
        }
        #endregion

        private bool _ECODVisible;

        /// <summary>
        /// Plain notifying flag; nothing in this class reads it.
        /// </summary>
        public bool ECODVisible
        {
            get { return _ECODVisible; }
            set
            {
                _ECODVisible = value;
                OnPropertyChanged("ECODVisible");
            }
        }

        #region Cancel Command
        RelayCommand _CancelCommand;
        /// <summary>
        /// Command to Close The window without updating the values
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                                  param => {
                                      // Closes without publishing. The edited model stays in COD,
                                      // so reopening shows the unsaved edits unless COD or CODItem
                                      // is assigned again.
                                      WindowState = PopupWindowState.Closed;
                                  },
                                  param => true
                              );
                }
                return _CancelCommand;
            }
        }
        #endregion
    }
    #endregion
}
