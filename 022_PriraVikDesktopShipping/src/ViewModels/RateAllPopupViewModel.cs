/*
 * Shows a popup that lists rate quotes, one row for each ShipmentReply without an error, ordered
 * by transit time. Assigning Rates rebuilds Items through LoadItems, which reuses the existing
 * ObservableCollection when there is one so that the bound list updates in place. SelectCommand
 * closes the popup and publishes a ChangeServiceEvent for the chosen row's service. When
 * OneRateVisible is set, it decides the OneRate flag by comparing that service's one-rate and net
 * amounts. RateCommand instead resolves a ShipmentChargesPopupViewModel from the container, fills
 * its Charges from the row's reply and requests that popup through the OpenPopupWindow event.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Modularity.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using System.Windows.Input;
using PriraVik.Desktop.Shipping.Views;
using PriraVik.Desktop.Shipping.Helpers;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Adapters.Logging.Exceptions;
using PriraVik.Client.Infrastructure.Controls.Exceptions;
using PriraVik.Desktop.Shipping.Events;
using PriraVik.Client.Infrastructure.Services.Exceptions;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.BusinessObjects.Client;
using PriraVik.Client.Infrastructure.Adapters.Data.Services;
using PriraVik.Client.Infrastructure.Configuration;
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Shipping.ServiceAvailability;
using PriraVik.BusinessObjects.Shipping.ViewValidation;
using PriraVik.Desktop.Shipping.Objects;
using PriraVik.BusinessObjects.Printing.Ship;
using PriraVik.Client.Infrastructure.CrossCutting.LogMessage;
using System.Collections.ObjectModel;
using PriraVik.Desktop.Shipping.Models;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    public class RateAllPopupViewModel : PopupViewModelBase, IRateAllPopupViewModel
    {
        #region Private Members
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Items is rebuilt only when a list is assigned through the Rates setter; changing the
        /// contents of the current list in place does not rebuild Items.
        /// </summary>
        private List<ShipmentReply> _Rates;
        private bool _OneRateVisible;
        ObservableCollection<RateAllItem> _Items;
        private RelayCommand _CloseCommand;
        private RelayCommand _SelectCommand;
        private RelayCommand _MyRateCommand;
        #endregion
        #region Constructor
        public RateAllPopupViewModel(IRateAllPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Available Services", "Shipping", "RateAllServicesScreen", PopupWindowState.Closed)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
            // Assigning Rates runs LoadItems before Items is set here. LoadItems creates the
            // collection itself when it is null, and the next line then replaces it with another
            // empty collection.
            this.Rates = new List<ShipmentReply>();
            this.Items = new ObservableCollection<RateAllItem>();
        }
        #endregion
        #region Properties
        public List<ShipmentReply> Rates
        {
            get
            {
                return this._Rates;
            }
            set
            {
                this._Rates = value;
                this.OnPropertyChanged("Rates");
                this.LoadItems();
            }
        }
        public bool OneRateVisible
        {
            get
            {
                return this._OneRateVisible;
            }
            set
            {
                this._OneRateVisible = value;
                // Inside this setter, GetCurrentMethod returns the accessor named
                // set_OneRateVisible. Substring(4) strips the four-character set_ prefix, which
                // leaves OneRateVisible as the property name in the notification.
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        public ObservableCollection<RateAllItem> Items
        {
            get
            {
                return this._Items;
            }
            set
            {
                this._Items = value;
                this.OnPropertyChanged("Items");
            }
        }
        #endregion
        #region Public and Private Methods
        private void LoadItems()
        {
            // Items is cleared before Rates is checked for null, so assigning null leaves an empty
            // list rather than the previous rows.
            if (this.Items == null)
                this.Items = new ObservableCollection<RateAllItem>();
            this.Items.Clear();
            List<RateAllItem> items = new List<RateAllItem>();
            if (this.Rates == null) return;
            foreach (ShipmentReply reply in this.Rates)
            {
                // Replies flagged as errors are skipped, so a service that failed to rate gets no
                // row.
                if (!reply.Error)
                {
                    RateAllItem ra = new RateAllItem(reply);
                    items.Add(ra);
                }
            }
            // OrderBy is stable, so rows with equal TransitTime keep their order from Rates.
            // Sorting into a separate list first means Items receives the rows already in order.
            items = items.OrderBy(k => k.TransitTime).ToList();
            foreach (RateAllItem item in items)
            {
                this.Items.Add(item);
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
        public ICommand SelectCommand
        {
            get
            {
                if (this._SelectCommand == null)
                {
                    this._SelectCommand = new RelayCommand((param) =>
                    {
                        // Any parameter that is not a RateAllItem, including null, does nothing.
                        // Otherwise the window closes before the payload is built and published.
                        if (param != null && param is RateAllItem)
                        {
                            this.WindowState = PopupWindowState.Closed;
                            ChangeServicePayload payload = new ChangeServicePayload();
                            payload.ServiceType = ((RateAllItem)param).Service;
                            if (this.OneRateVisible)
                            {
                                // Every row with the chosen service is checked, and the last match
                                // decides. OneRate is true only when the one-rate amount is
                                // positive and below the net rate: one-rate 40 with net 45 gives
                                // true, 50 with 45 gives false, and 0 gives false.
                                foreach (var item in this.Items)
                                {
                                    if (item.Service == payload.ServiceType)
                                    {
                                        if (item.OneRate.Value < item.NetRate.Value && item.OneRate.Value > 0)
                                        {
                                            payload.OneRate = true;
                                        }
                                        else
                                        {
                                            payload.OneRate = false;
                                        }
                                    }
                                }
                            }
                            else
                                payload.OneRate = false;
                            this._EventAggregator.GetEvent<ChangeServiceEvent>().Publish(payload);
                        }
                    }, (param) => true);
                }
                return this._SelectCommand;
            }
        }
        public ICommand RateCommand
        {
            get
            {
                if (this._MyRateCommand == null)
                {
                    this._MyRateCommand = new RelayCommand((param) =>
                    {
                        if (param is RateAllItem)
                        {
                            // The charges view model is resolved from the container and given a
                            // DisplayedCharges built from this row's reply. This popup's own
                            // window state is left unchanged.
                            ShipmentChargesPopupViewModel vm = _Container.Resolve<ShipmentChargesPopupViewModel>();
                            RateAllItem item = (RateAllItem)param;
                            DisplayedCharges dc = new DisplayedCharges();
                            dc.Charges = item.Reply.Charges;
                            dc.Service = item.Service;
                            // An empty tracking number makes the charges popup's formatted text
                            // show a blank Tracking No line.
                            dc.TrackingNumber = "";
                            dc.TransitTime = item.Reply.TransitTime;
                            dc.Weight = item.Reply.TotalShipmentWeight;
                            vm.Charges = dc;
                            this._EventAggregator.GetEvent<OpenPopupWindow>().Publish((PopupViewModelBase)vm);
                        }
                    }, (param) => true);
                }
                return this._MyRateCommand;
            }
        }
        #endregion
    }
}
