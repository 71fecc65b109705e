/*
 * Edits the home delivery options in a popup. The Options getter builds a new HomeDeliveryOptions
 * from the view model's fields, and its setter loads those fields from a given options object.
 * CloseCommand publishes the built options on HomeDeliveryUpdateEvent with IsEnabled set to true,
 * then closes. Choosing a delivery type sets the PhoneRequired and DateRequired flags that the
 * view can bind to.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Shipping.Events;
using PriraVik.Desktop.Shipping.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    public class HomeDeliveryViewModel : PopupViewModelBase, IHomeDeliveryViewModel
    {
        #region << Variables >>
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;
        #endregion
        private ObservableCollection<HomeDeliveryType> _DeliveryTypes;
        /// <summary>
        /// The constructor fills this with four choices: None, Appointment, DateCertain and
        /// Evening.
        /// </summary>
        public ObservableCollection<HomeDeliveryType> DeliveryTypes
        {
            get { return _DeliveryTypes; }
            set
            {
                _DeliveryTypes = value;
                OnPropertyChanged("DeliveryTypes");
            }
        }

        /// <summary>
        /// Each read builds a new object. DeliveryDay is set only when a date is chosen. The phone
        /// is parsed whenever the text is non-null, so the empty string that Clear leaves is still
        /// parsed.
        /// </summary>
        public HomeDeliveryOptions Options
        {
            get
            {
                var options = new HomeDeliveryOptions();
                if (_DeliveryDate.HasValue) options.DeliveryDay = _DeliveryDate.Value;
                if (TelephoneNumber != null)
                {
                    // Parses the text into the options' DeliveryPhoneNumber object, which this
                    // code does not create.
                    options.DeliveryPhoneNumber.Parse(TelephoneNumber);
                }
                options.DeliveryType = HomeDeliveryType;
                options.IsEnabled = IsEnabled;
                return options;

            }
            set
            {
                // The value must not be null. Assigning HomeDeliveryType here also recomputes
                // PhoneRequired and DateRequired.
                IsEnabled = value.IsEnabled;
                // The phone is kept as the text that CleanString returns, and the getter parses it
                // back.
                TelephoneNumber = value.DeliveryPhoneNumber.CleanString();
                HomeDeliveryType = value.DeliveryType;

                DeliveryDate = value.DeliveryDay;
            }
        } 
        #region << Constructors >>
        public HomeDeliveryViewModel(IHomeDeliveryView view, IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Home Delivery Options", "Shipping", "HomeDeliveryOptions", PopupWindowState.Closed)
        {
            DeliveryTypes = new ObservableCollection<HomeDeliveryType> { HomeDeliveryType.None, HomeDeliveryType.Appointment, HomeDeliveryType.DateCertain, HomeDeliveryType.Evening };
            _eventaggregator = eventAggregator;
            _container = container;
            _logger = logger;
            _securityRegistry = securityRegistry;
            // Clear runs last, so the HomeDeliveryType setter sets both required flags to false on
            // a new instance.
            Clear();
        }
        #endregion

        #region << Clear() >>
        /// <summary>
        /// IsEnabled is not reset, so a cleared form keeps its enabled state.
        /// </summary>
        private void Clear()
        {
            FocusStart = false;
            TelephoneNumber = "";
            HomeDeliveryType = HomeDeliveryType.None;
            DeliveryDate = null;
            FocusStart = true;
           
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
                        // Options returns a new object, so setting IsEnabled on it leaves this
                        // view model's IsEnabled unchanged.
                        var o = Options;
                        o.IsEnabled = true;
                        _eventaggregator.GetEvent<HomeDeliveryUpdateEvent>().Publish(o);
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
                        Clear();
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
                        // Closes without publishing, so receivers keep the options they had
                        // before.
                        WindowState = PopupWindowState.Closed;
                    }), new Predicate<object>((param) => { return true; }));
                }
                return _CancelCommand;
            }
        }
        #endregion

        private bool _PhoneRequired;
        /// <summary>
        /// Set only by the HomeDeliveryType setter.
        /// </summary>
        public bool PhoneRequired
        {
            get { return _PhoneRequired; }
            set
            {
                _PhoneRequired = value;
                OnPropertyChanged("PhoneRequired");
            }
        }

        private bool _DateRequired;
        /// <summary>
        /// Set only by the HomeDeliveryType setter. It is true for DateCertain alone.
        /// </summary>
        public bool DateRequired
        {
            get { return _DateRequired; }
            set
            {
                _DateRequired = value;
                OnPropertyChanged("DateRequired");
            }
        }

        private bool _IsEnabled;

        /// <summary>
        /// Copied to and from Options. CloseCommand overrides it to true only on the object it
        /// publishes.
        /// </summary>
        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set
            {
                _IsEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        private HomeDeliveryType _HomeDeliveryType;

        public HomeDeliveryType HomeDeliveryType
        {
            get { return _HomeDeliveryType; }
            set
            {
                _HomeDeliveryType = value;
                OnPropertyChanged("HomeDeliveryType");
                // Appointment requires a phone only; DateCertain requires both a phone and a date;
                // None, Evening and any other value require neither.
                switch(value)
                {
                    case HomeDeliveryType.Appointment:
                        PhoneRequired = true;
                        DateRequired = false;
                        break;
                    case HomeDeliveryType.DateCertain:
                        PhoneRequired = true;
                        DateRequired = true;
                        break;
                    default:
                        PhoneRequired = false;
                        DateRequired = false;
                        break;
                }
            }
        }

        private string _TelephoneNumber;
        public string TelephoneNumber
        {
            get { return _TelephoneNumber; }
            set
            {
                _TelephoneNumber = value;
                OnPropertyChanged("TelephoneNumber");
            }
        }

        private DateTime? _DeliveryDate;
        /// <summary>
        /// Null means no date has been chosen. The Options getter then leaves DeliveryDay at its
        /// default.
        /// </summary>
        public DateTime? DeliveryDate
        {
            get { return _DeliveryDate; }
            set
            {
                _DeliveryDate = value;
                OnPropertyChanged("DeliveryDate");
            }
        }
    }
}
