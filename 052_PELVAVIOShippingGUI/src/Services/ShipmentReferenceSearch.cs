/*
 * Looks up a shipment by shipment or package reference for link callers, then hands it on either
 * for editing or for printing through published events. LookupShipment runs GetShipmentWriteback
 * on a BackgroundWorker. That search uses a fixed ship-date window and status exclusions, then
 * fetches the first hit again by its database ID. Unless the lookup is for editing,
 * GetPrintDocumentPayload then picks which unprinted packages to print. The completed handler
 * publishes LinkEditShipmentEvent or PrintDocuments, and every failure path posts a message
 * through UpdateNotificationArea and publishes ClearMainFormEvent.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.GUI.Events;
using Enums = PELVAVIO.Shipping.BusinessObjects.Enums;

using ITNTShippingProvider = PELVAVIO.Shipping.BusinessObjects.DataProviders.ITNTShippingProvider;
namespace PELVAVIO.Shipping.GUI.Services
{
    /// <summary>
    /// Service for external/link callers to search the database for a shipment with a given external reference.
    /// </summary>
    public class ShipmentReferenceSearch : IShipmentReferenceSearchLink
    {
        #region Fields
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        ITNTShippingProvider _ShippingProvider;
        IApplicationCommands _Commands;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public ShipmentReferenceSearch(IUnityContainer c)
        {
            // Dependencies are resolved from the container here rather than injected, so the event
            // aggregator, logger, shipping provider and application commands must be registered
            // before this class is built.
            _Container = c;
            _EventAggregator = _Container.Resolve<IEventAggregator>();
            _Logger = _Container.Resolve<ILogger>();
            _ShippingProvider = _Container.Resolve<ITNTShippingProvider>();
            _Commands = _Container.Resolve<IApplicationCommands>();
        }
        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// Retrieves the Shipment with the given external reference.
        /// </summary>
        /// <param name="reference"></param>
        /// <returns></returns>
        public ShipmentWriteBackInformation GetShipmentWriteback(string reference, SearchType type)
        {
            // Every path below either returns early or reassigns res, so this empty instance is
            // never returned.
            ShipmentWriteBackInformation res = new ShipmentWriteBackInformation();

            // An empty or null reference stops before any search: the user is told, the main form
            // is cleared and null is returned.
            if (string.IsNullOrEmpty(reference))
            {
                UpdateNotificationArea("Reference is Empty", "Reference cannot be empty.");
                _EventAggregator.GetEvent<ClearMainFormEvent>().Publish(true);
                return null;
            }

            //Get shipment that corresponds to reference
            List<ShipmentSearchCriteria> criteria = new List<ShipmentSearchCriteria>();

            //Get recent orders
            criteria.Add(new ShipmentSearchCriteria(SearchType.ShipDate, SearchQualifier.Equal, DateTime.Now.AddDays(-1), null));
            // Together with the previous criterion, this limits the search to ship dates from one
            // day before now to 60 days after now.
            criteria.Add(new ShipmentSearchCriteria(SearchType.ShipDateEnd, SearchQualifier.Equal, DateTime.Now.AddDays(60), null));

            //Exclude shipped, open and errored shipments
            criteria.Add(new ShipmentSearchCriteria(SearchType.Status, SearchQualifier.NotEqual, BusinessObjects.ShipmentStatus.Shipped));
            criteria.Add(new ShipmentSearchCriteria(SearchType.Status, SearchQualifier.NotEqual, BusinessObjects.ShipmentStatus.Open));
            criteria.Add(new ShipmentSearchCriteria(SearchType.Status, SearchQualifier.NotEqual, BusinessObjects.ShipmentStatus.LogicError));
            criteria.Add(new ShipmentSearchCriteria(SearchType.Status, SearchQualifier.NotEqual, BusinessObjects.ShipmentStatus.ServiceError));
            criteria.Add(new ShipmentSearchCriteria(SearchType.Status, SearchQualifier.NotEqual, BusinessObjects.ShipmentStatus.LabelError));

            // A shipment reference must match exactly, while every other search type, such as a
            // package reference, matches any value containing the trimmed text.
            if (type == SearchType.Reference)
                criteria.Add(new ShipmentSearchCriteria(type, SearchQualifier.Equal, reference.Trim()));
            else
                criteria.Add(new ShipmentSearchCriteria(type, SearchQualifier.Contains, reference.Trim()));

            // The asynchronous search is waited on synchronously; LookupShipment calls this method
            // from a BackgroundWorker thread.
            var searchResults = _ShippingProvider.GetAsync(criteria, null, new List<int>(), true, true).GetAwaiter().GetResult();

            // Each failure branch notifies the user, clears the main form and yields null, so
            // callers only need a null check.
            if (!searchResults.Status)
            {
                UpdateNotificationArea("Lookup Error", searchResults.DetailedError);
                _EventAggregator.GetEvent<ClearMainFormEvent>().Publish(true);
                res = null;
            }
            else if (searchResults.Result.Count < 1)
            {
                UpdateNotificationArea("Shipment Not Found", "No shipments or packages could be found with reference `" + reference + "`.");
                _EventAggregator.GetEvent<ClearMainFormEvent>().Publish(true);
                res = null;
            }
            else
            {
                // Only the first search hit is used; its full record is fetched again by
                // DatabaseID to build the writeback information, and any other hits are ignored.
                var dbp = _ShippingProvider.GetAsync(searchResults.Result[0].DatabaseID).GetAwaiter().GetResult();

                // If this fetch fails, the user is notified and null is returned.
                if (dbp.Status)
                {
                    res = dbp.Result;
                }
                else
                {
                    UpdateNotificationArea("Lookup Error", dbp.DetailedError);
                    _EventAggregator.GetEvent<ClearMainFormEvent>().Publish(true);
                    res = null;
                }
            }
            return res;
        }

        /// <summary>
        /// Creates a PrintDocumentPayload based on the given Shipment and search criteria.
        /// </summary>
        /// <param name="reference"></param>
        /// <param name="type"></param>
        /// <param name="shipment"></param>
        /// <returns></returns>
        public PrintDocumentsPayload GetPrintDocumentPayload(string reference, SearchType type, Shipment shipment)
        {
            var payload = new PrintDocumentsPayload();
            // NormalizePackages is called on the caller's shipment itself, before the clone is
            // taken.
            shipment.NormalizePackages();
            payload.shipment = shipment.CloneObject();

            if (type == SearchType.PackageReference)
            {
                // Package references are compared case-insensitively by upper-casing both sides,
                // and packages already marked PRINTED are left out.
                var matches = payload.shipment.Packages.Where(k => k.Reference.ToUpper() == reference.ToUpper() && k.PrintStatus != Enums.PrintStatus.PRINTED);
                // This query is lazy, so each Count() below runs the filter over the packages
                // again.
                var unprinted = matches.Select(k => k.UniqueID);
                payload.PackageIDsToPrint = unprinted.ToList();

                // This counts packages already printed plus those about to print. With 5 packages,
                // 2 printed and 1 matching, the sum is 3, so the invoice and consignment note are
                // switched off and UserSelectedPrintedDocuments is set. With 2 printed and 3
                // matching, the sum is 5 and only UserSelectedPrintedDocuments is cleared.
                var printedPackages = payload.shipment.Packages.Count(k => k.PrintStatus == Enums.PrintStatus.PRINTED);
                printedPackages += unprinted.Count();

                if (printedPackages != payload.shipment.Packages.Count)
                {
                    payload.shipment.Documents.OutboundCommericalInvoice = false;
                    payload.shipment.Documents.OutboundConsignmentNote = false;
                    payload.shipment.Documents.UserSelectedPrintedDocuments = true;
                }
                else
                {
                    payload.shipment.Documents.UserSelectedPrintedDocuments = false;
                }
                // When there is no unprinted match, the payload's shipment is set to null, but the
                // payload object itself is still returned.
                if (unprinted.Count() == 0)
                {
                    UpdateNotificationArea("No Packages to Print", "There are no packages in this shipment with reference '" + reference + "' that have not been printed.");
                    _EventAggregator.GetEvent<ClearMainFormEvent>().Publish(true);
                    payload.shipment = null;
                }
            }
            else
            {
                // For shipment-level searches, a Shipped shipment yields a null shipment;
                // otherwise every unprinted package is listed and the document flags are left as
                // they are.
                if (payload.shipment.Status == BusinessObjects.ShipmentStatus.Shipped)
                {
                    UpdateNotificationArea("No Packages to Print", "All packages in this shipment have already been printed.");
                    _EventAggregator.GetEvent<ClearMainFormEvent>().Publish(true);
                    payload.shipment = null;
                }
                else
                {
                    var unprintedPackages = payload.shipment.Packages.Where(k => k.PrintStatus != Enums.PrintStatus.PRINTED);
                    var unprintedIDs = unprintedPackages.Select(k=>k.UniqueID);
                    payload.PackageIDsToPrint = unprintedIDs.ToList();
                }
            }

            return payload;
        }

        /// <summary>
        /// Find the Shipment assosciated with the given reference and prints its documents.
        /// </summary>
        /// <param name="reference"></param>
        public void LookupByShipmentReference(string reference)
        {
            // Without an edit flag, the lookup leads to printing rather than editing.
            LookupShipment(reference, SearchType.Reference, false);
        }

        /// <summary>
        /// With edit true, the found shipment is published for editing and no print payload is
        /// built.
        /// </summary>
        public void LookupByShipmentReference(string reference, bool edit)
        {
            LookupShipment(reference, SearchType.Reference, edit);
        }

        /// <summary>
        /// Find the Shipment assosciated with the given reference and prints its documents.
        /// NOTE: Will only print unprinted packages.
        /// </summary>
        /// <param name="reference"></param>
        public void LookupByPackageReference(string reference)
        {
            LookupShipment(reference, SearchType.PackageReference, false);
        }

        public void LookupByPackageReference(string reference, bool edit)
        {
            LookupShipment(reference, SearchType.PackageReference, edit);
        }

        private void LookupShipment(string reference, SearchType type, bool edit)
        {
            try
            {
                // Clears any earlier notification before the new lookup starts.
                UpdateNotificationArea("", "");

                var bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = false;
                // payload and swi are captured by both handlers: DoWork fills them on the worker
                // thread and RunWorkerCompleted reads them afterwards.
                var payload = new PrintDocumentsPayload();
                var swi = new ShipmentWriteBackInformation();
                var prn = _Container.Resolve<IPrintShipmentSelect>();
                var results = new PrintResults();

                bw.DoWork += (object sg, DoWorkEventArgs args) =>
                {
                    swi = GetShipmentWriteback(reference, type);

                    // In edit mode the print payload is not built, and a null writeback skips it
                    // too.
                    if (!edit && swi != null) 
                        payload = GetPrintDocumentPayload(reference, type, swi.Shipment);
                };
                bw.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) =>
                {
                    // An exception thrown inside DoWork arrives here through args.Error instead of
                    // reaching the catch block below.
                    if (args.Error != null)
                    {
                        UpdateNotificationArea("Lookup Error", "Error looking up order with Reference '" + reference + "'");
                        _EventAggregator.GetEvent<ClearMainFormEvent>().Publish(true);
                        _Logger.Log("LookupShipment" + Environment.NewLine + args.Error.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Information);
                        return;
                    }
                    // When the worker was started from the UI thread, this handler runs back on
                    // that thread, so the events below are published there.
                    if (edit)
                    {
                        if(swi!=null)
                            _EventAggregator.GetEvent<LinkEditShipmentEvent>().Publish(swi);
                    }
                    else
                    {
                        if (payload != null)
                        {
                            // FromLink marks the payload as coming from this link lookup before it
                            // is published for printing.
                            payload.FromLink = true;
                            _EventAggregator.GetEvent<PrintDocuments>().Publish(payload);
                        }
                    }
                };
                bw.RunWorkerAsync();
            }
            catch (Exception e)
            {
                UpdateNotificationArea("Lookup Error", "Error looking up order with Reference '" + reference + "'");
                _EventAggregator.GetEvent<ClearMainFormEvent>().Publish(true);
                // This resolves to the name of the enclosing method, LookupShipment, which is used
                // as the log prefix.
                string logmessage = MethodBase.GetCurrentMethod().Name;
                _Logger.Log(logmessage + Environment.NewLine + e.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Information);
            }
        }
        #endregion Public Methods

        #region Private Methods
        void DisplayMessage(string message)
        {
            // Invoke is synchronous, so a caller on another thread waits until the WPF
            // application's dispatcher has shown the message.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                _Commands.DisplayMessage("Error", message);
            });
        }

        private void UpdateNotificationArea(string title, string message)
        {
            // With no event aggregator, the notification is skipped without any error.
            if (_EventAggregator != null)
            {
                // The title fills both Text and ReadMoreTextTitle, while the message appears only
                // as the read-more text.
                _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload()
                {
                    ReadMoreText = message,
                    ReadMoreTextTitle = title,
                    Text = title
                });
            }
        }
        #endregion Private Methods
    }
}
