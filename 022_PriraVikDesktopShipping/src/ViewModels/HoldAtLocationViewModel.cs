/*
 * Edits the hold-at-location address for a shipment in a popup. The user can type the address or
 * look one up. LookupCommand runs the first registered IFindPriraVikLocation on a BackgroundWorker
 * and, on success, opens the selection popup with the results. A pick from that popup returns
 * through SendLocationToHALFormEvent into SetLocation, which writes the fields into
 * HoldAtLocation. CloseCommand publishes a clone of HoldAtLocation on one of two events, chosen by
 * Returns. Ground limits the allowed location types and picks the carrier for lookups. Dispose
 * removes the event subscription made in the constructor.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.BusinessObjects.Shipping;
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
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    public class HoldAtLocationViewModel : PopupViewModelBase, IHoldAtLocationViewModel, IDisposable
    {
        /// <summary>
        /// Backing field read by the Ground getter and by LookupCommand when it chooses the request
        /// carrier.
        /// </summary>
        private bool _Ground;

        #region Ground
        /// <summary>
        /// Chooses the event CloseCommand publishes: UpdateHoldAtLocationReturnsEvent when true,
        /// UpdateHoldAtLocationEvent when false. The constructor starts it at false.
        /// </summary>
        public bool Returns
        {
            get { return _Returns; }
            set
            {
                _Returns = value;
                OnPropertyChanged("Returns");
            }
        }

        /// <summary>
        /// Set to Closed by the constructor, by the lookup before its worker starts, and by
        /// SetLocation after a location arrives.
        /// </summary>
        public PopupWindowState FindWindowState
        {
            get { return _FindWindowState; }
            set
            {
                _FindWindowState = value;
                OnPropertyChanged("FindWindowState");
            }
        }

        /// <summary>
        /// The Ground setter replaces this list with a new one each time. Dispose is the only place
        /// that empties a list in place.
        /// </summary>
        public List<HoldAtLocationType> LocationTypes
        {
            get { return _LocationTypes; }
            set
            {
                _LocationTypes = value;
                OnPropertyChanged("LocationTypes");
            }
        }

        /// <summary>
        /// Setting this also narrows the allowed location types: ground allows only PriraVikOffice,
        /// otherwise service points come first and become the default.
        /// </summary>
        public bool Ground
        {
            get { return _Ground; }
            set
            {
                _Ground = value;
                if (value == true)
                {
                    LocationTypes = new List<HoldAtLocationType>() { HoldAtLocationType.PriraVikOffice };
                    // Only the type of the current location changes; its address fields are kept.
                    // For example, setting Ground to false moves an Office selection to
                    // PriraVikExpress.
                    if (HoldAtLocation != null) HoldAtLocation.LocationType = HoldAtLocationType.PriraVikOffice;
                }
                else
                {
                    LocationTypes = new List<HoldAtLocationType>() { HoldAtLocationType.PriraVikExpress, HoldAtLocationType.PriraVikOffice };
                    if (HoldAtLocation != null) HoldAtLocation.LocationType = HoldAtLocationType.PriraVikExpress;
                }
            }
        }

        private string _CountryCode;
        /// <summary>
        /// Copied into the lookup request as Country. It is not checked here.
        /// </summary>
        public string CountryCode
        {
            get { return _CountryCode; }
            set
            {
                _CountryCode = value;
                OnPropertyChanged("CountryCode");
            }
        }

        private string _PostalCode;
        /// <summary>
        /// Copied into the lookup request as Zip, with no validation.
        /// </summary>
        public string PostalCode
        {
            get { return _PostalCode; }
            set
            {
                _PostalCode = value;
                OnPropertyChanged("PostalCode");
            }
        }
        #endregion
        #region << Variables >>
        private List<HoldAtLocationType> _LocationTypes;
        private PopupWindowState _FindWindowState;
        private bool _Returns;

        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;
        #endregion
        #region << Constructors >>
        private bool _FindLocationsEnabled;
        private HoldAtPriraVikLocation _HoldAtLocation;

        /// <summary>
        /// Worked out once in the constructor from the registered lookups. LookupCommand does not
        /// read this flag.
        /// </summary>
        public bool FindLocationsEnabled
        {
            get { return _FindLocationsEnabled; }
            set
            {
                _FindLocationsEnabled = value;
                OnPropertyChanged("FindLocationsEnabled");
            }
        }

        /// <summary>
        /// Assigning a new instance raises a notification, as ClearCommand does. SetLocation
        /// changes the existing instance in place and raises the notification itself.
        /// </summary>
        public HoldAtPriraVikLocation HoldAtLocation
        {
            get { return _HoldAtLocation; }
            set
            {
                _HoldAtLocation = value;
                OnPropertyChanged("HoldAtLocation");
            }
        }

        public HoldAtLocationViewModel(IHoldAtLocationView view,
                                       IEventAggregator eventAggregator, 
                                       IUnityContainer container, 
                                       ILogger logger, 
                                       IUserSecurityPermissions securityRegistry) : base(view, container, "Hold At PriraVik Location", "Shipping", "HoldAtPriraVikLocation", PopupWindowState.Closed)
        {
            // SetLocation and CloseCommand read HoldAtLocation without a null check, so an
            // instance is created first.
            HoldAtLocation = new HoldAtPriraVikLocation();
            FindWindowState = PopupWindowState.Closed;
            Returns = false;
            _eventaggregator = eventAggregator;
            _container = container;
            _logger = logger;
            _securityRegistry = securityRegistry;
            // The base class is given Closed, but this form opens maximized as soon as it is
            // constructed.
            WindowState = PopupWindowState.Maximized;

            // Lookup is enabled only when at least one IFindPriraVikLocation is registered; the same
            // check is repeated when the lookup runs.
            var locationlookups = _container.ResolveAll<IFindPriraVikLocation>();
            // A null result and an empty result both leave the lookup disabled. Only a count of
            // one or more enables it.
            if (locationlookups == null)
            {
                FindLocationsEnabled = false;
            }
            else
            {
                if (locationlookups.Count() < 1) FindLocationsEnabled = false;
                else FindLocationsEnabled = true;
            }
            // Paired with the Unsubscribe in Dispose. Until Dispose runs, every published
            // selection reaches SetLocation.
            _eventaggregator.GetEvent<SendLocationToHALFormEvent>().Subscribe(SetLocation);
        }
        #endregion

        #region Command CloseCommand
        private RelayCommand _CloseCommand;

        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(new Action<object>((param) =>
                    {
                        // The published object gets IsEnabled = true whatever the form's own
                        // instance holds.
                        var o = HoldAtLocation.CloneObject();
                        o.IsEnabled = true;
                        if (Returns)
                        {
                            _eventaggregator.GetEvent<UpdateHoldAtLocationReturnsEvent>().Publish(o);
                        }
                        else
                        {
                            _eventaggregator.GetEvent<UpdateHoldAtLocationEvent>().Publish(o);
                        }
                        // The window closes only after the update has been published.
                        WindowState = PopupWindowState.Closed;
                    }), new Predicate<object>((param) => { return true; }));
                }
                return _CloseCommand;
            }
        }
        #endregion
        #region Command ClearCommand
        private RelayCommand _ClearCommand;

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(new Action<object>((param) =>
                    {
                        // FocusStart goes false and back to true around the reset, so it makes a
                        // fresh transition to true after the fields change.
                        FocusStart = false;
                        // The Ground-based location type is not reapplied here. The new object
                        // keeps whatever type HoldAtPriraVikLocation starts with.
                        HoldAtLocation = new HoldAtPriraVikLocation();
                        FocusStart = true;
                    }), new Predicate<object>((param) => { return true; }));
                }
                return _ClearCommand;
            }
        }
        #endregion

        #region Command CancelCommand
        private RelayCommand _CancelCommand;

        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(new Action<object>((param) =>
                    {
                        // Closes without publishing anything, and the edits stay in
                        // HoldAtLocation.
                        WindowState = PopupWindowState.Closed;
                    }), new Predicate<object>((param) => { return true; }));
                }
                return _CancelCommand;
            }
        }
        #endregion

        #region Command LookupCommand

        private RelayCommand _LookupCommand;

        public ICommand LookupCommand
        {
            get
            {
                if (_LookupCommand == null)
                {
                    _LookupCommand = new RelayCommand(new Action<object>((param) =>
                    {
                        // The registered lookups are resolved again on every run. If several are
                        // registered, only the first one (lookups[0]) is called.
                        var locationlookups = _container.ResolveAll<IFindPriraVikLocation>();
                        if (locationlookups != null)
                        {
                            var lookups = locationlookups.ToList();
                            if (lookups.Count > 0)
                            {
                                if (Locations == null) Locations = new ObservableCollection<PriraVikLocation>();
                                Locations.Clear();
                                var req = new PriraVikHoldAtLocationRequest();
                                // Ground true sends HoldAtLocationCarriers.Ground; anything else
                                // sends Express.
                                if (Ground) req.Carrier = HoldAtLocationCarriers.Ground;
                                else req.Carrier = HoldAtLocationCarriers.Express;
                                req.Country = CountryCode;
                                req.Zip = PostalCode;
                                FindWindowState = PopupWindowState.Closed;
                                var id = Guid.NewGuid().ToString();
                                BackgroundWorker b = new BackgroundWorker();
                                b.WorkerReportsProgress = true;
                                b.WorkerSupportsCancellation = true;
                                // Starts as an empty reply, so the completion handler has an
                                // object to read. When DoWork throws, this empty reply is still in
                                // place, but args.Error is checked before reply.Message is used.
                                var reply = new PriraVikHoldAtLocationReply();
                                b.DoWork += new DoWorkEventHandler((s, args) =>
                                {

                                    // Runs on a worker thread and assigns the captured reply. An
                                    // exception thrown here is caught by BackgroundWorker and
                                    // reported as args.Error in RunWorkerCompleted.
                                    reply = lookups[0].FindLocations(req);

                                });
                                b.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, args) =>
                                {
                                    // Back on the UI thread; a worker exception or an error reply
                                    // shows a message and does not open the selection popup.
                                    if (args.Error != null || reply.Error)
                                    {
                                        var m = new Client.Infrastructure.Message();
                                        m.Title = "Error";
                                        // If the worker threw, the message comes from its
                                        // exception. Otherwise the lookup returned Error = true
                                        // and its own Message is shown, for example "Error finding
                                        // locations: " followed by that text.
                                        m.MessageContents = "Error finding locations: " + (args.Error != null ? args.Error.Message : reply.Message);
                                        _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                    }
                                    else
                                    {
                                        // The selection view model is resolved from the container
                                        // and given the reply's list. Publishing OpenPopupWindow
                                        // then shows it.
                                        var vm = _container.Resolve<HoldAtLocationSelectionWindowPopupViewModel>();
                                        vm.Locations = reply.Locations;
                                        _eventaggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                                    }
                                });
                                // Returns at once; the results arrive later in RunWorkerCompleted.
                                b.RunWorkerAsync();
                            }
                        }
                    }), new Predicate<object>((param) => { return true; }));
                }
                return _LookupCommand;
            }
        }
        #endregion

        private ObservableCollection<PriraVikLocation> _Location;
        public ObservableCollection<PriraVikLocation> Locations
        {
            get { return _Location; }
            set
            {
                _Location = value;
                OnPropertyChanged("Locations");
            }
        }

        /// <summary>
        /// Handler for SendLocationToHALFormEvent. It writes the chosen location's fields into the
        /// current HoldAtLocation instead of replacing the object.
        /// </summary>
        private void SetLocation(PriraVikLocation l)
        {
            HoldAtLocation.Address1 = l.Address1;
            HoldAtLocation.Address2 = l.Address2;
            HoldAtLocation.City = l.City;
            // The type is taken from the name: any name containing "PRIRAVIK OFFICE", in any case,
            // counts as an office. A null Name throws here.
            if (l.Name.ToUpper().Contains("PRIRAVIK OFFICE")) HoldAtLocation.LocationType = HoldAtLocationType.PriraVikOffice;
            else HoldAtLocation.LocationType = HoldAtLocationType.PriraVikExpress;
            HoldAtLocation.Name = l.Name;
            HoldAtLocation.State = l.State;
            HoldAtLocation.Zip = l.Zip;
            // The fields were set on the object rather than through the HoldAtLocation setter, so
            // the notification is raised here by hand.
            OnPropertyChanged("HoldAtLocation");
            FindWindowState = PopupWindowState.Closed;
            // A second notification, this one using the dotted property name.
            OnPropertyChanged("HoldAtLocation.LocationType");
        }

        /// <summary>
        /// Removes the SetLocation subscription so later selections no longer reach this form. It
        /// also empties both lists if they exist.
        /// </summary>
        public void Dispose()
        {
            _eventaggregator.GetEvent<SendLocationToHALFormEvent>().Unsubscribe(SetLocation);
            if (Locations != null) Locations.Clear();
            if (LocationTypes != null) LocationTypes.Clear();
        }
    }
}
