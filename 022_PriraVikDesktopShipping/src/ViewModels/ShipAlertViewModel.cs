/*
 * Backs a docked popup for ship alert settings held in an EmailAlert, together with Returns, LTL
 * and focus flags. Each of the six email properties keeps its own backing string and also writes
 * the value into the matching party of Alerts. Alerts must therefore already hold an object with
 * those parties before any email property is set. The constructor fills LanguageTypes from the
 * EmailLanguage enum, then listens to its own PropertyChanged and toggles IDFocused whenever
 * WindowState changes. Close and Cancel both just close the window, and Clear replaces Alerts with
 * a new EmailAlert.
 */
using System;
using System.Windows;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Modularity.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using System.Windows.Input;
using PriraVik.Desktop.Shipping.Views;
using PriraVik.BusinessObjects.Shipping;
using System.ComponentModel;
using System.Collections.ObjectModel;
using PriraVik.Desktop.Shipping.Models;


namespace PriraVik.Desktop.Shipping.ViewModels
{
    public class ShipAlertViewModel : PopupViewModelBase, IShipAlertViewModel
    {
        #region Private Members
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;
        /// <summary>
        /// This starts null. Clear or a caller must assign it before the email setters are used,
        /// because they dereference it.
        /// </summary>
        private EmailAlert _Alerts;
        private bool _Returns;
        private bool _LTL;
        private bool _FocusSender;

        private string _SenderEmail;
        private string _RecipientEmail;
        private string _BrokerEmail;
        private string _Other1Email;
        private string _Other2Email;
        private string _Other3Email;

        /// <summary>
        /// Holds each EmailLanguage value boxed as Enum. LoadLanguageTypes fills it once, from the
        /// constructor.
        /// </summary>
        public ObservableCollection<Enum> _LanguageTypes;

        private RelayCommand _CloseCommand;
        private RelayCommand _ClearCommand;
        private RelayCommand _CancelCommand;
        #endregion
        #region Properties
        /// <summary>
        /// Assigning a new EmailAlert raises only the Alerts notification. The six email strings
        /// below keep their values and are not read back from the new object.
        /// </summary>
        public EmailAlert Alerts { get { return this._Alerts; } set { _Alerts = value; OnPropertyChanged("Alerts"); } }
        public bool Returns { get { return this._Returns; } set { _Returns = value; OnPropertyChanged("Returns"); } }
        public bool LTL { get { return this._LTL; } set { _LTL = value; OnPropertyChanged("LTL"); } }
        public bool FocusSender { get { return this._FocusSender; } set { _FocusSender = value; OnPropertyChanged("FocusSender"); } }
        #region Emails
        public string SenderEmail
        {
            get
            {
                return _SenderEmail;
            }
            set
            {
                _SenderEmail = value;
                // The party object is written before the change notification, so listeners of
                // SenderEmail see Alerts already updated. The five setters below follow the same
                // order.
                this.Alerts.Sender.Email = value;
                OnPropertyChanged("SenderEmail");
            }
        }
        public string RecipientEmail
        {
            get
            {
                return _RecipientEmail;
            }
            set
            {
                _RecipientEmail = value;
                this.Alerts.Recipient.Email = value;
                OnPropertyChanged("RecipientEmail");
            }
        }
        public string BrokerEmail
        {
            get
            {
                return _BrokerEmail;
            }
            set
            {
                _BrokerEmail = value;
                this.Alerts.Broker.Email = value;
                OnPropertyChanged("BrokerEmail");
            }
        }
        public string Other1Email
        {
            get
            {
                return _Other1Email;
            }
            set
            {
                _Other1Email = value;
                this.Alerts.Other1.Email = value;
                OnPropertyChanged("Other1Email");
            }
        }
        public string Other2Email
        {
            get
            {
                return _Other2Email;
            }
            set
            {
                _Other2Email = value;
                this.Alerts.Other2.Email = value;
                OnPropertyChanged("Other2Email");
            }
        }
        public string Other3Email
        {
            get
            {
                return _Other3Email;
            }
            set
            {
                _Other3Email = value;
                this.Alerts.Other3.Email = value;
                OnPropertyChanged("Other3Email");
            }
        }
        #endregion
        #endregion
        #region Constructor
        public ShipAlertViewModel(IShipAlertView view, IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Ship Alerts", "Shipping", "ShipAlert", PopupWindowState.Closed)
        {
            this._eventaggregator = eventAggregator;
            this._container = container;
            this._logger = logger;
            this._securityRegistry = securityRegistry;
            // The base class is given Closed, and the state is then set to Docked. The
            // PropertyChanged handler is attached last, so neither this assignment nor the flag
            // resets below toggle IDFocused.
            this.WindowState = PopupWindowState.Docked;
            this.Returns = false;
            this.LTL = false;
            LoadLanguageTypes();
            this.PropertyChanged += new PropertyChangedEventHandler(ShipAlertViewModel_PropertyChanged);
        }
        #endregion
        #region Languages
        void ShipAlertViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            // Dropping IDFocused and raising it again produces two notifications that end in true.
            // The bound view therefore sees a false-to-true change on every window-state change,
            // even when the flag was already true.
            if (e.PropertyName == "WindowState")
            {
                this.IDFocused = false;
                this.IDFocused = true;
            }
        }
        public ObservableCollection<Enum> LanguageTypes
        {
            get
            {
                return _LanguageTypes;
            }
            set
            {
                _LanguageTypes = value;
                OnPropertyChanged("LanguageTypes");
            }
        }
        private void LoadLanguageTypes()
        {
            LanguageTypes = new ObservableCollection<Enum>();
            // Enum.GetValues returns the members sorted by their underlying values, and that order
            // becomes the order of the list.
            foreach (var item in Enum.GetValues(typeof(EmailLanguage)))
            {
                LanguageTypes.Add((Enum)item);
            }
        }
        #endregion
        #region Commands

        public ICommand CloseCommand
        {
            get
            {
                if (this._CloseCommand == null)
                {
                    this._CloseCommand = new RelayCommand((param) =>
                    {
                        this.WindowState = PopupWindowState.Closed;
                    }, (param) => true);
                }
                return this._CloseCommand;
            }
        }
        public ICommand ClearCommand
        {
            get
            {
                if (this._ClearCommand == null)
                {
                    this._ClearCommand = new RelayCommand((param) =>
                    {
                    }, (param) => true);
                }
                return this._ClearCommand;
            }
        }
        public ICommand CancelCommand
        {
            get
            {
                if (this._CancelCommand == null)
                {
                    this._CancelCommand = new RelayCommand((param) =>
                    {
                        this.WindowState = PopupWindowState.Closed;
                    }, (param) => true);
                }
                return this._CancelCommand;
            }
        }
        #endregion
        #region Public and Private Methods

        public void Clear()
        {
            // Only the Alerts reference is replaced. Returns, LTL and the six email strings keep
            // their current values.
            Alerts = new EmailAlert();
        }

        #endregion
        #region Focus
        private bool _IDFocused;
        public bool IDFocused
        {
            get
            {
                return _IDFocused;
            }

            set
            {
                _IDFocused = value;
                OnPropertyChanged("IDFocused");
            }
        }
        #endregion
    }
}
