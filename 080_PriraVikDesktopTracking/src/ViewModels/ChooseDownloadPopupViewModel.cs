/*
 * A popup view model that holds tracking results and related settings handed to it by its caller,
 * and offers three choices through commands. The first hands that state on to a freight-documents
 * popup, the second publishes the selected grid columns on ChooseSPODEvent, and the third
 * minimizes this popup. Each command is built on its first get, cached in its backing field, and
 * can always execute. The constructor passes Minimized to the base as the window state.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Tracking.Events;
using PriraVik.Desktop.Tracking.Models;
using PriraVik.Desktop.Tracking.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Collections.ObjectModel;

namespace PriraVik.Desktop.Tracking.ViewModels
{
    public class ChooseDownloadPopupViewModel : PopupViewModelBase, IChooseDownloadPopupViewModel
    {
        /// <summary>
        /// Instance variables
        /// </summary>
        private IEventAggregator _eventAggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;

        /// <summary>
        /// Items starts as an empty collection, so bindings and the freight command see an empty
        /// list rather than null until a caller assigns a new one.
        /// </summary>
        public ChooseDownloadPopupViewModel(IChooseDownloadPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Choose Download", "Tracking", "ChooseDownload", PopupWindowState.Minimized)
        {
            _eventAggregator = eventaggregator;
            _container = container;
            _logger = logger;
            _securityRegistry = securityRegistry;
            SelectedDataGridColumns = null;
            Items = new ObservableCollection<TrackResultItem>();
            SingleFileSPODs = false;
        }

        /// <summary>
        /// This property and the two after it are plain auto-properties that raise no change
        /// notification, so a binding does not pick up a value set after the binding reads it.
        /// </summary>
        public string FreightDocumentPath
        {
            get;
            set;
        }

        public SPODData[] data
        {
            get;
            set;
        }

        public WSSettings webSvcSettings
        {
            get;
            set;
        }

        public ObservableCollection<TrackResultItem> Items
        {
            get { return _Items; }
            // Raises change notification so that bindings follow a collection that has been
            // replaced as a whole, not only its item changes.
            set
            {
                _Items = value;
                OnPropertyChanged("Items");
            }
        }
        private ObservableCollection<TrackResultItem> _Items;

        public bool SingleFileSPODs
        {
            get { return _SingleFileSPODs; }
            set
            {
                _SingleFileSPODs = value;
                OnPropertyChanged("SingleFileSPODs");
            }
        }
        private bool _SingleFileSPODs;

        public object SelectedDataGridColumns
        {
            get { return _SelectedDataGridColumns; }
            set
            {
                _SelectedDataGridColumns = value;
                OnPropertyChanged("SelectedDataGridColumns");
            }
        }
        private object _SelectedDataGridColumns;

        #region // Commands //

        public System.Windows.Input.ICommand FreightCommand
        {
            get
            {
                if (this._FreightCommand == null)
                {
                    // Resolves the freight popup from the container and copies this popup's
                    // current state into it. Items is passed by reference, so both popups share
                    // one collection and changes made in either are seen by the other. Accounts is
                    // always reset to a new empty collection before the popup is published on
                    // OpenPopupWindow.
                    this._FreightCommand = new RelayCommand(param =>
                    {
                        FreightDocumentsPopupViewModel m = _container.Resolve<FreightDocumentsPopupViewModel>();
                        m.Accounts = new ObservableCollection<ThirdPartyAccount>();
                        m.FreightDocumentPath = FreightDocumentPath;
                        m.data = data;
                        m.webSvcSettings = webSvcSettings;
                        m.Items = Items;
                        m.SingleFileSPODs = SingleFileSPODs;
                        m.CalledFromPopupView = true;
                        _eventAggregator.GetEvent<OpenPopupWindow>().Publish(m);
                    }, param => true);
                }
                return this._FreightCommand;
            }
        }
        private RelayCommand _FreightCommand;

        public System.Windows.Input.ICommand NonFreightCommand
        {
            get
            {
                if (this._NonFreightCommand == null)
                {
                    this._NonFreightCommand = new RelayCommand(param =>
                    {
                        // Publishes whatever SelectedDataGridColumns holds at the moment of
                        // execution, which is null until something sets it.
                        _eventAggregator.GetEvent<ChooseSPODEvent>().Publish(SelectedDataGridColumns);
                    }, param => true);
                }
                return this._NonFreightCommand;
            }
        }
        private RelayCommand _NonFreightCommand;

        public System.Windows.Input.ICommand CloseCommand
        {
            get
            {
                if (this._CloseCommand == null)
                {
                    this._CloseCommand = new RelayCommand(param =>
                    {
                        // Only sets the window state back to Minimized, the same state the popup
                        // starts in. The instance and its data are kept.
                        WindowState = PopupWindowState.Minimized;
                    }, param => true);
                }
                return this._CloseCommand;
            }
        }
        private RelayCommand _CloseCommand;

        #endregion
    }
}
