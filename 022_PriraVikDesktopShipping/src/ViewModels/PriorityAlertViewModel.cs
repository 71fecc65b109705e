/*
 * Backs a docked popup that edits priority-alert settings: two package-content strings and a flag
 * that selects the plus variant over the plain one. The Alert property maps between those fields
 * and a PriorityAlert object in both directions. CloseCommand publishes the current Alert through
 * the event aggregator before closing, while CancelCommand closes without publishing, so only
 * Close hands the edits back to subscribers. The constructor runs Clear once so that the content
 * strings start as empty text.
 */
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


namespace PriraVik.Desktop.Shipping.ViewModels
{
    public class PriorityAlertViewModel : PopupViewModelBase, IPriorityAlertViewModel
    {
        #region Private Members
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;
        private string _Contents1;
        private string _Contents2;
        private bool _PriorityAlertPlusFlag;
        private RelayCommand _ClearCommand;
        private RelayCommand _CancelCommand;
        private RelayCommand _CloseCommand;
        #endregion
        #region Properties
        public string Contents1
        {
            get
            {
                return this._Contents1;
            }
            set
            {
                this._Contents1 = value;
                OnPropertyChanged("Contents1");
            }
        }
        public string Contents2
        {
            get
            {
                return this._Contents2;
            }
            set
            {
                this._Contents2 = value;
                OnPropertyChanged("Contents2");
            }
        }
        public bool PriorityAlertPlusFlag
        {
            get
            {
                return this._PriorityAlertPlusFlag;
            }
            set
            {
                this._PriorityAlertPlusFlag = value;
                OnPropertyChanged("PriorityAlertPlusFlag");
            }
        }
        public PriorityAlert Alert
        {
            get
            {
                // A new object is built on every read. IsEnabled is always true, and the two flags
                // are each other's inverse, so exactly one of them is set: with
                // PriorityAlertPlusFlag false, PriorityAlertFlag comes out true.
                PriorityAlert a = new PriorityAlert();
                a.IsEnabled = true;
                a.PriorityAlertPlusFlag = PriorityAlertPlusFlag;
                a.PriorityAlertFlag = !PriorityAlertPlusFlag;
                a.PackageContent1 = Contents1;
                a.PackageContent2 = Contents2;
                return a;
            }
            set
            {
                // A null assignment is ignored, and the current fields keep their values.
                if (value != null)
                {
                    this.Contents1 = value.PackageContent1;
                    this.Contents2 = value.PackageContent2;
                    this.PriorityAlertPlusFlag = value.PriorityAlertPlusFlag;
                }
            }
        }
        #endregion
        #region Constructor
        public PriorityAlertViewModel(IPriorityAlertView view, IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Priority Alerts", "Shipping", "PriorityAlert", PopupWindowState.Closed)
        {
            this._eventaggregator = eventAggregator;
            this._container = container;
            this._logger = logger;
            this._securityRegistry = securityRegistry;
            // The base class is given Closed, and the state is then switched to Docked here, so
            // the window is Docked once construction finishes.
            this.WindowState = PopupWindowState.Docked;
            this.Clear();
        }
        #endregion
        #region Commands
        public ICommand ClearCommand
        {
            get
            {
                if (this._ClearCommand == null)
                {
                    this._ClearCommand = new RelayCommand((param) =>
                    {
                        this.Clear();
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
            // Only the two content strings are reset; PriorityAlertPlusFlag keeps its value.
            // FocusStart is dropped and raised again so that the base class sees a false-to-true
            // change.
            FocusStart = false;
            this.Contents1 = "";
            this.Contents2 = "";
            FocusStart = true;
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
                        // The alert is published before the window state changes to Closed. Alert
                        // builds a new PriorityAlert from the current fields each time it is read.
                        _eventaggregator.GetEvent<Shipping.Events.UpdatePriorityAlertEvent>().Publish(Alert);
                        this.WindowState = PopupWindowState.Closed;
                    }, (param) => true);
                }
                return this._CloseCommand;
            }
        }
        #endregion
    }
}
