/*
 * Backs a popup that lists the tracking numbers for one or more shipments and can copy them all to
 * the clipboard. The list is supplied through Shipments. CopyCommand puts each entry's
 * TrackingNumber on its own line and places the result on the clipboard, while CloseCommand only
 * closes the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Modularity.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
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
using System.Windows.Input;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    public class ShipmentTrackingNumbersViewModel : PopupViewModelBase, IShipmentTrackingNumbersViewModel
    {
        #region Private Members
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private List<ShipmentTrackingNumbers> _Shipments;
        private RelayCommand _CloseCommand;
        private RelayCommand _CopyCommand;
        #endregion
        #region Constructor
        //
        // Injection Constructor
        //
        public ShipmentTrackingNumbersViewModel(IShipmentTrackingNumbersView view, IEventAggregator eventAggregator, IUnityContainer container,
            ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Tracking Numbers", "Shipping", "TrackingNumbers", PopupWindowState.Closed)
        {
            this._EventAggregator = eventAggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
            // Starts as an empty list rather than null, so CopyCommand can enumerate it before
            // Shipments is ever assigned.
            _Shipments = new List<ShipmentTrackingNumbers>();
        }
        #endregion
        #region Properties
        public List<ShipmentTrackingNumbers> Shipments
        {
            get
            {
                return this._Shipments;
            }
            set
            {
                // Assigning replaces the list without raising PropertyChanged.
                this._Shipments = value;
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
        public ICommand CopyCommand
        {
            get
            {
                if (this._CopyCommand == null)
                {
                    this._CopyCommand = new RelayCommand((param) =>
                    {
                        string s = "";
                        // Each number is followed by Environment.NewLine, including the last one:
                        // tracking numbers A and B give A, newline, B, newline.
                        foreach (var x in Shipments)
                        {
                            s += x.TrackingNumber + System.Environment.NewLine;
                        }
                        // The joined text replaces whatever the clipboard held before.
                        Clipboard.SetText(s);
                    }, (param) => true);
                }
                return this._CopyCommand;
            }
        }
        #endregion
    }
}
