/*
 * Holds one shipment's rate figures as bindable text for a popup that starts hidden: shipment
 * charge, VAT, total, currency and estimated delivery date. The Close command empties all five
 * values and then hides the window. The copy command puts a header line and a value line, both
 * comma separated, on the clipboard. The three money getters turn commas into dots, so amounts
 * match in the view and in the copied text. A failed copy is logged with each nested exception
 * message and shown through the application commands, which are resolved from the container on
 * first use.
 */
using System;
using System.Linq;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Settings;
using Unity;
using Microsoft.Practices.Prism.Events;
using System.Reflection;
using System.Windows.Input;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Commands;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// ViewModel for the Rate Shipment Form. This shows the rates from PELVAVIO.
    /// </summary>
    public class PELVAVIORatePopupViewModel : PopupViewModelBase, ITNTRatePopupViewModel, IViewModel
    {
        /// <summary>
        /// The event aggregator for the model to manage subscriptions and events.
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Also used to resolve IDispatcher on each copy.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private IApplicationCommands _Commands;

        #region Constructor

        /// <summary>
        /// Only stores the dependencies. The base call keeps the popup hidden until a caller
        /// changes WindowState.
        /// </summary>
        public PELVAVIORatePopupViewModel(
            PELVAVIO.Shipping.GUI.Views.ITNTRatePopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry) :
            base(view, container, PriraVik.Languages.Resources.Resources.PELVAVIORates, "PELVAVIO Shipping", PriraVik.Languages.Resources.Resources.PELVAVIORates, PopupWindowState.Hidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        #endregion CONSTRUCTOR

        /// <summary>
        /// _Commands is resolved from the container on first use.
        /// </summary>
        public IApplicationCommands Commands { get { if (_Commands == null) _Commands = _Container.Resolve<IApplicationCommands>(); return _Commands; } }
        private string _CurrencyType;

        public string CurrencyType
        {
            get { return _CurrencyType; }
            set { _CurrencyType = value; OnPropertyChanged("CurrencyType"); }
        }

        private string _EstimatedDeliveryDate;

        public string EstimatedDeliveryDate
        {
            get { return _EstimatedDeliveryDate; }
            set { _EstimatedDeliveryDate = value; OnPropertyChanged("EstimatedDeliveryDate"); }
        }

        /// <summary>
        /// Rebuilt on every read from three resource strings, one per line.
        /// </summary>
        public string Disclaimer { get { return PriraVik.Languages.Resources.Resources.RateDisclaimer_PleaseNote + Environment.NewLine + PriraVik.Languages.Resources.Resources.RateDisclaimer_RatesShownMayBeDifferent + Environment.NewLine + PriraVik.Languages.Resources.Resources.RateDisclaimer_DifferencesMayOccur; } }

        private string _ShipmentCharge;

        public string ShipmentCharge
        {
            // Only the returned text changes, not the stored value: a stored "12,50" reads as
            // "12.50". This also keeps an amount from splitting into two fields in the
            // comma-separated clipboard text.
            get { return _ShipmentCharge.Replace(",","."); }
            set { _ShipmentCharge = value; OnPropertyChanged("ShipmentCharge"); }
        }
        private string _VATCharge;

        public string VATCharge
        {
            get { return _VATCharge.Replace(",", "."); }
            set { _VATCharge = value; OnPropertyChanged("VATCharge"); }
        }
        private string _TotalShipmentRate;

        public string TotalShipmentRate
        {
            get { return _TotalShipmentRate.Replace(",", "."); }
            set { _TotalShipmentRate = value; OnPropertyChanged("TotalShipmentRate"); }
        }

        #region Commands

        private RelayCommand _CloseCommand;
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    // Created once and cached. Its can-execute always returns true, so Close is
                    // never disabled.
                    _CloseCommand = new RelayCommand(param => this.Close(), param => true);
                }

                return _CloseCommand;
            }
        }

        /// <summary>
        /// Clears before hiding, so the next time the popup opens it does not show the previous
        /// shipment's figures.
        /// </summary>
        private void Close()
        {
            Clear();
            WindowState = PopupWindowState.Hidden;
        }

        /// <summary>
        /// Goes through the setters, so each property raises its own change notification and the
        /// bound view empties.
        /// </summary>
        private void Clear()
        {
            ShipmentCharge = "";
            VATCharge = "";
            TotalShipmentRate = "";
            CurrencyType = "";
            EstimatedDeliveryDate = "";
        }


        private RelayCommand _CopyToClipboardCommand;
        public ICommand CopyToClipboardCommand
        {
            get
            {
                if (_CopyToClipboardCommand == null)
                {
                    _CopyToClipboardCommand = new RelayCommand(param => this.CopyToClipboard(), param => true);
                }

                return _CopyToClipboardCommand;
            }
        }

        private void CopyToClipboard()
        {
            try
            {
                IDispatcher dis = _Container.Resolve<IDispatcher>();
                string rates = "";
                // The first line names the fields in order. The second holds the values, such as
                // "12.50,2.63,15.13,EUR," followed by the delivery date.
                rates = rates + "ShipmentCharge, VATCharge, TotalShipmentRate, CurrencyType, EstimatedDeliveryDate" + Environment.NewLine;
                rates = rates + ShipmentCharge + ",";
                rates = rates + VATCharge + ",";
                rates = rates + TotalShipmentRate + ",";
                rates = rates + CurrencyType + ",";
                rates = rates + EstimatedDeliveryDate;
                // The clipboard call is wrapped in an action and passed to the dispatcher's
                // BeginInvoke rather than made directly here.
                dis.BeginInvoke(new Action(() => { System.Windows.Clipboard.SetDataObject(rates); }), null);
            }
            catch (Exception ex)
            {
                // The message starts with the method name found by reflection. FormatException
                // then appends the text of the exception chain.
                string s = "Method: " + MethodBase.GetCurrentMethod().Name + Environment.NewLine + "Error" + Environment.NewLine;
                FormatException(ref s, ex);
                Log(s, Priority.Error, TraceEventType.Error, 0);
                Commands.DisplayMessage(PriraVik.Languages.Resources.Resources.Error, s);
            }
        }

        /// <summary>
        /// Recurses through InnerException and appends each message on its own line with a leading
        /// space. An outer "A" wrapping an inner "B" adds " A", newline, " B", newline.
        /// </summary>
        private void FormatException(ref string s, Exception e)
        {
            if (e != null) s += " " + e.Message + Environment.NewLine;
            if (e.InnerException != null) FormatException(ref s, e.InnerException);
        }

        #endregion COMMANDS

        #region Logging

        /// <summary>
        /// Does nothing when no logger was injected. Every entry gets the source "PELVAVIO
        /// Shipping". Defaults are medium priority and an information trace type.
        /// </summary>
        public void Log(string message, Priority priority = Priority.Medium, TraceEventType trace = TraceEventType.Information, int logNumber = 0)
        {
            if (_Logger != null) { _Logger.Log(message, "PELVAVIO Shipping", priority, logNumber, trace); }
        }

        #endregion
    }
}
