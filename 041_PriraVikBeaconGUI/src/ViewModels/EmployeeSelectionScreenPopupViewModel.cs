/*
 * Backs the "Employee Login" popup, which edits employee ID, location ID and route number.
 * Construction loads ConfigValues, seeds the three fields from it, and uses the Windows user name
 * as the employee ID when that name reduces to an integer. Each time the popup is maximized, the
 * focus flags are cleared and FocusEmployeeID is set again after a short delay, so a bound view
 * can move focus to that field. Save writes the fields back, copies the one route number into four
 * route settings, persists them and publishes ReloadSettingsEvent. Dispose removes the
 * PropertyChanged handler added by the constructor.
 */
using PriraVik.Beacon.GUI.Events;
using PriraVik.Beacon.GUI.Models;
using PriraVik.Beacon.GUI.Views;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Utilities;
using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace PriraVik.Beacon.GUI.ViewModels
{
    public class EmployeeSelectionScreenPopupViewModel : PopupViewModelBase, IEmployeeSelectionScreenPopupViewModel, IDisposable
    {
        #region Private Members

        Microsoft.Practices.Prism.Events.IEventAggregator _EventAggregator;
        Unity.IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;

        #endregion
        #region Public Properties
        /// <summary>
        /// Of the three focus flags, only FocusEmployeeID is ever set to true in this class. The
        /// others are only cleared.
        /// </summary>
        private bool _FocusRouteNumber = false;
        public bool FocusRouteNumber
        {
            get { return _FocusRouteNumber; }
            set
            {
                _FocusRouteNumber = value;
                // For example, "set_FocusRouteNumber" loses its "set_" prefix, so the notification
                // names the property.
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        private bool _FocusLocationID = false;
        public bool FocusLocationID
        {
            get { return _FocusLocationID; }
            set
            {
                _FocusLocationID = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        /// <summary>
        /// The field name differs from the property, but the notification uses the setter's name,
        /// so bindings see "FocusEmployeeID".
        /// </summary>
        private bool _FocusID = false;
        public bool FocusEmployeeID
        {
            get { return _FocusID; }
            set
            {
                _FocusID = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        ConfigValues _Model;
        public ConfigValues Model
        {
            get { return _Model; }
            set
            {
                _Model = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        private string _RouteNumber;
        public string RouteNumber
        {
            get { return _RouteNumber; }
            set
            {
                _RouteNumber = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        private string _LocationID;
        public string LocationID
        {
            get { return _LocationID; }
            set
            {
                _LocationID = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        private string _EmployeeID;



        public string EmployeeID
        {
            get { return _EmployeeID; }
            set
            {
                _EmployeeID = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        #endregion
        #region Constructor
        public EmployeeSelectionScreenPopupViewModel(IEmployeeSelectionScreenPopupView view, Microsoft.Practices.Prism.Events.IEventAggregator eventaggregator, Unity.IUnityContainer container,
                                                    ILogger logger, IUserSecurityPermissions securityRegistry) :
                                                        base(view, container, "Employee Login", "Beacon", "BeaconEmployeeLogin", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            RouteNumber = "";
            LocationID = "";
            EmployeeID = "";
            Model = new ConfigValues();
            Model.Load(_Container);
            // The stored values replace the empty starting strings. The route field is seeded from
            // SIPRoute alone, although Save writes four route settings from it.
            LocationID = Model.LocationID;
            EmployeeID = Model.EmployeeID;
            RouteNumber = Model.SIPRoute;

            // For example, "CORP\12345" loses "CORP" and "\" and leaves "12345", which parses and
            // becomes EmployeeID. "CORP\ABC" leaves "ABC", which fails to parse, so the stored ID
            // is kept. A digit string too large for int also fails and is ignored.
            var parsedUserName = Environment.UserName.ToUpper().Replace("CORP", "").Replace("@", "").Replace("\\", "").Trim();
            int testValue = -1;
            if (int.TryParse(parsedUserName, out testValue))
            {
                EmployeeID = parsedUserName;
            }


            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(EmployeeSelectionScreenPopupViewModel_PropertyChanged);
        }

        void EmployeeSelectionScreenPopupViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Reacts only to a WindowState notification whose new value is Maximized. Minimizing
            // and other property changes are ignored.
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Maximized)
            {
                // Clearing all flags first makes the later set to true a real change, so the view
                // is notified even if FocusEmployeeID was already true.
                FocusEmployeeID = false;
                FocusLocationID = false;
                FocusRouteNumber = false;

                // The sleep runs on a thread-pool thread, giving about a 100 ms delay without
                // blocking the UI thread.
                var timer = Task.Run(() =>
                {
                    Thread.Sleep(100);
                });

                // The scheduler captures the synchronization context of the thread that raised the
                // notification, and the flag is set on that thread.
                // FromCurrentSynchronizationContext throws InvalidOperationException if that
                // thread has no context.
                timer.ContinueWith((antecedent) =>
                {
                    FocusEmployeeID = true;
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }
        public void Dispose()
        {
            // Delegates compare by target and method, so a new delegate wrapping the same method
            // removes the one added in the constructor.
            this.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(EmployeeSelectionScreenPopupViewModel_PropertyChanged);
        }
        #endregion
        #region Public Command Properties

        RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        // One route number overwrites PupRouteNumber, SIPRoute, SOPRoute and
                        // VanRouteNumber. For example, entering "12" sets all four to "12".
                        Model.EmployeeID = EmployeeID;
                        Model.LocationID = LocationID;
                        Model.PupRouteNumber = RouteNumber;
                        Model.SIPRoute = RouteNumber;
                        Model.SOPRoute = RouteNumber;
                        Model.VanRouteNumber = RouteNumber;

                        Model.Save(_Container);
                        // Published only after Save returns, so listeners handling "config" run
                        // after the new values have been persisted.
                        _EventAggregator.GetEvent<ReloadSettingsEvent>().Publish("config");
                        WindowState = PopupWindowState.Minimized;
                    }, param => true);
                }
                return _SaveCommand;
            }
        }

        RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        // Minimizes without copying the edited fields into Model. The stored
                        // settings change only through Save.
                        WindowState = PopupWindowState.Minimized;
                    }, param => true);
                }
                return _CancelCommand;
            }
        }
        #endregion
    }
}
