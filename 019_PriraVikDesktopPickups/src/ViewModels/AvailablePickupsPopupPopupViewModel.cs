/*
 * A popup view model that lists pickup schedule options and hands the one the user picks to a
 * PickupViewModel. The caller fills the list through SetAvailableOptions and supplies the
 * receiving model through SetPickViewModelDelegate before the popup is used. The select command
 * passes SelectedAvailablePickupOption to that model's CreatePickup and then closes the popup. The
 * close command only closes it. Dispose empties and releases the list.
 */
using PriraVik.Desktop.Pickups.Interfaces;
using PriraVik.BusinessObjects.Pickup;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Pickups.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace PriraVik.Desktop.Pickups.ViewModels
{
    public class AvailablePickupsPopupPopupViewModel : PopupViewModelBase, IAvailablePickupsPopupPopupViewModel, IDisposable
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #region Constructor
        /// <summary>
        /// The base class receives the view, the container, the title strings and an initial Closed
        /// state, so the popup stays hidden until something changes WindowState.
        /// </summary>
        public AvailablePickupsPopupPopupViewModel(IAvailablePickupsPopupPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
         
            : base(view, container, "Available Pickup Options", "Pickups", "AvailablePickupsPopupPopupViewModel", PopupWindowState.Closed)
        {    
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion

        #region Properties
        private PickupScheduleOption _SelectedAvailablePickupOption;
        public PickupScheduleOption SelectedAvailablePickupOption
        {
            get { return _SelectedAvailablePickupOption; }
            // The change notification is raised on every set, even when the same option is
            // assigned again.
            set { _SelectedAvailablePickupOption = value; OnPropertyChanged("SelectedAvailablePickupOption"); }
        }
 
        /// <summary>
        /// Builds a new collection and assigns it once, so the view sees one AvailablePickupOptions
        /// change instead of one per item. An empty array gives an empty list, and a null array
        /// throws in the foreach.
        /// </summary>
        public void SetAvailableOptions(PickupScheduleOption[] options)
        {
            ObservableCollection<PickupScheduleOption> collection = new ObservableCollection<PickupScheduleOption>();
            foreach (PickupScheduleOption option in options)
            {
                collection.Add(option);
            }
            AvailablePickupOptions = collection;
        }

        private ObservableCollection<PickupScheduleOption> _AvailablePickupOptions;

        public ObservableCollection<PickupScheduleOption> AvailablePickupOptions
        {
            get { return _AvailablePickupOptions; }
            set
            {
                _AvailablePickupOptions = value;
                OnPropertyChanged("AvailablePickupOptions");
            }
        }

        RelayCommand _CloseCommand;
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    // The command is created once on first read and can always execute. It changes
                    // only WindowState, so the list and the current selection survive a close.
                    _CloseCommand = new RelayCommand(param => { WindowState = PopupWindowState.Closed; }, param => true);
                }
                return _CloseCommand;
            }
        }

        private PickupViewModel _PickViewModelDelegate;
        /// <summary>
        /// This must be called before SelectPickupAvailableItemCommand runs, because that command
        /// calls the stored model with no null check.
        /// </summary>
        public void SetPickViewModelDelegate(PickupViewModel model)
        {
            _PickViewModelDelegate = model;
        }

        RelayCommand _SelectPickupAvailableItemCommand;

        public ICommand SelectPickupAvailableItemCommand
        {
            get
            {
                if (_SelectPickupAvailableItemCommand == null)
                {

                    // The current selection is passed as it stands, including null when nothing is
                    // selected. The popup closes only after CreatePickup returns, so an exception
                    // there leaves it open.
                    _SelectPickupAvailableItemCommand = new RelayCommand(param =>
                    {
                        _PickViewModelDelegate.CreatePickup(SelectedAvailablePickupOption);                    
                        WindowState = PopupWindowState.Closed;

                    }, param => true);
                }
                return _SelectPickupAvailableItemCommand;
            }
        }


        #endregion

        #region IDisposable

        /// <summary>
        /// Assigning null through the property raises PropertyChanged, so bound views drop the
        /// list. A second call finds null and does nothing.
        /// </summary>
        public void Dispose()
        {
            if (this.AvailablePickupOptions != null)
            {
                this.AvailablePickupOptions.Clear();
                this.AvailablePickupOptions = null;
            }
        }
        #endregion




    }
}
