/*
 * Opens the print-selection popup and blocks the caller until the user's choice comes back through
 * the PrintShipment event. PackagesToPrint stores the shipment and sets a waiting flag, then uses
 * a BackgroundWorker to have the dispatcher resolve a PrintDocumentPopupViewModel tagged with this
 * instance's waitingID and publish it as a popup. ResultsFound, subscribed in the constructor,
 * accepts only payloads carrying that ID. It copies the decision, package IDs and shipment into
 * fields and clears the flag. PackagesToPrint then packs those fields into a PrintResults.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Collections.Generic;
using PELVAVIO.Shipping.GUI.Events;
using PELVAVIO.Shipping.GUI.ViewModels;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PELVAVIO.Shipping.BusinessObjects;
using PriraVik.Client.Infrastructure.Events;
using System;
using System.ComponentModel;
using System.Threading;

namespace PELVAVIO.Shipping.GUI.Services
{
    public class PrintShipmentService : IPrintShipmentSelect
    {
        #region Fields

        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        IDispatcher _Dispatcher;
        ILogger _Logger;

        private Shipment shipment;
        /// <summary>
        /// Generated once per instance, so every popup this service opens carries the same ID, and
        /// ResultsFound ignores PrintShipment payloads that carry any other ID.
        /// </summary>
        private string waitingID = Guid.NewGuid().ToString();
        private bool waitingForResult = false;
        private bool cancel = true;
        private List<string> packagesToPrint = new List<string>();

        #endregion Fields

        #region Constructor

        public PrintShipmentService(IEventAggregator ea,
                                        IUnityContainer con,
                                        IDispatcher d,
                                        ILogger l)
        {
            _EventAggregator = ea;
            _Container = con;
            _Dispatcher = d;
            _Logger = l;

            _EventAggregator.GetEvent<PrintShipment>().Subscribe(ResultsFound);
        }
        #endregion Constructor

        #region Events

        /// <summary>
        /// Event for when the user submits their selection for the packages that should print on the PrintDocumentPopup.
        /// </summary>
        /// <param name="p"></param>
        void ResultsFound(PrintShipmentSelectionPayload p)
        {
            if (p.UniqueID == this.waitingID)
            {
                cancel = !p.Proceed;
                packagesToPrint = p.PackageIDsToPrint;
                shipment = p.Shipment;
                this.waitingForResult = false;
            }
        }
        #endregion Events

        #region Methods
        /// <summary>
        /// Method to be called by print module to open the print popup
        /// </summary>
        public PrintResults PackagesToPrint(ref Shipment sh, bool fromHistory = false)
        {
            // sh itself is never reassigned; the shipment from the popup's reply comes back in
            // results.Shipment instead.
            shipment = sh;
            waitingForResult = true;
            PrintResults results = new PrintResults();
            results.Cancel = true;
            results.PackagesToPrint = new List<string>();
            results.Shipment = sh;

            var bw = new BackgroundWorker();
            bw.DoWork += delegate (object s, DoWorkEventArgs args)
            {
                // The view model is resolved and published through the dispatcher rather than
                // directly on the worker thread.
                _Dispatcher.BeginInvoke(new Action(() =>
                    {
                        var vm = _Container.Resolve<PrintDocumentPopupViewModel>();
                        vm.Shipment = shipment;
                        vm.UniqueID = waitingID;
                        vm.FromHistory = fromHistory;
                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                    }));
            };
            bw.RunWorkerAsync();

            // Polls every 50 ms with no timeout; the loop ends only after ResultsFound receives a
            // payload with the matching ID and clears the flag.
            while (waitingForResult)
                Thread.Sleep(50);

            results.Cancel = cancel;
            // A null package list from the payload becomes an empty list, so callers always get a
            // non-null PackagesToPrint.
            results.PackagesToPrint = packagesToPrint ?? new List<string>();
            results.Shipment = shipment;

            return results;
        }
        #endregion Methods
    }

    /// <summary>
    /// Results pertaining to the outcome of the print popup.
    /// </summary>
    public class PrintResults
    {
        /// <summary>
        /// If the user canceled the print request.
        /// </summary>
        public bool Cancel { get; set; }
        /// <summary>
        /// The packages that the user selected for print.
        /// </summary>
        public List<string> PackagesToPrint { get; set; }
        /// <summary>
        /// The modified Shipment object.
        /// </summary>
        public Shipment Shipment { get; set; }
    }
}
