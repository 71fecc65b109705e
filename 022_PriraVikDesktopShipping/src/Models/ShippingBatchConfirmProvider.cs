/*
 * Confirms one saved open-ship shipment per batch row and returns the outcome as a batch reply.
 * ProcessItem finds the saved record by tracking number and merges it with the row into a
 * ConfirmShipment request. It sends that request to the shipping engine taken from the transaction
 * store. When the record names a different sender, the sender is switched on the UI thread before
 * confirming and switched back afterward, also on failure, through SetSender, which blocks the
 * calling thread until the dispatcher has run. Failures raised inside the main try become an error
 * reply. Other private helpers fill in missing printers and pass wizard deletes to the integration
 * on a background worker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure;
using PriraVik.Shipping.Integration;
using System.Threading;
using System.Windows;
using System.ComponentModel;
using Message = PriraVik.BusinessObjects.Shipping.Message;
using Package = PriraVik.BusinessObjects.Shipping.Package;
using References = PriraVik.BusinessObjects.Shipping.References;
using SearchQualifier = PriraVik.BusinessObjects.Shipping.SearchQualifier;

namespace PriraVik.Desktop.Shipping.Models
{
    public class ShippingBatchConfirmProvider : IIntegrationBatchable
    {
        /// <summary>
        /// Fills the shipment's label and report printers from the saved printer only when the
        /// shipment's own printer is null, disabled or has an empty UNC path, so a usable printer
        /// is kept. BOL and dangerous-goods printers are always replaced from the saved printer
        /// when LTL, or dangerous goods or hazardous materials, is enabled. A null saved printer
        /// leaves the shipment unchanged.
        /// </summary>
        private void setPrinter(ref Shipment shipment, Printer savedPrinter)
        {
            if (savedPrinter == null) return;

            if (shipment.PrinterSettings.LabelPrinter == null || shipment.PrinterSettings.LabelPrinter.IsEnabled == false || shipment.PrinterSettings.LabelPrinter.PrinterUNC == "")
            {
                shipment.PrinterSettings.LabelPrinter = savedPrinter.LabelPrinter;
            }
            if (shipment.PrinterSettings.ReportPrinter == null || shipment.PrinterSettings.ReportPrinter.IsEnabled == false || shipment.PrinterSettings.ReportPrinter.PrinterUNC == "")
            {
                shipment.PrinterSettings.ReportPrinter = savedPrinter.ReportPrinter;
            }
            if (shipment.LTL.IsEnabled) { shipment.PrinterSettings.BOLPrinter = savedPrinter.BOLPrinter; }
            if (shipment.SpecialService.DangerousGoods.IsEnabled || shipment.SpecialService.HazardousMaterials.IsEnabled) shipment.PrinterSettings.DGHazReportPrinter = savedPrinter.DGHazReportPrinter;

        }
        /// <summary>
        /// Selects a sender in the integration UI on the dispatcher thread and throws if none was
        /// selected. It looks up by name only when ID is non-empty and Address1 is empty. For
        /// example ID "Main" with no address selects a sender named "MAIN", and the account number
        /// is not tried. The account lookup is an exact match and runs only when the ID is empty.
        /// </summary>
        private void SetSender(SenderAddress sender, IUnityContainer _Container)
        {
            if (sender == null) return;
            bool WaitForChange = true;
            // Copies the original values, trimmed and with null turned into empty, before
            // dispatching so the failure message reports what the caller passed.
            string origAcct = sender.AccountNumber;
            string origName = sender.ID;
            if (origAcct == null) origAcct = "";
            if (origName == null) origName = "";
            origAcct = origAcct.Trim();
            origName = origName.Trim();
            bool Set = false;
             // BeginInvoke only queues the work. WaitForChange is polled every 10 ms below, so
             // this method returns or throws only after the queued action has finished.
             Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    var integrationService = _Container.Resolve<IIntegrationInteractionService>();

                    if (sender.ID != null && sender.ID != "" && (sender.Address1 == null || sender.Address1 == ""))
                    {
                        List<Sender> lst = integrationService.GetSenders();
                        if (lst.Count(k => k.Name.ToLower() == sender.ID.ToLower()) > 0)
                        {
                            integrationService.SelectSenderByName(sender.ID);
                            Set = true;
                        }
                    }
                    else if (sender.AccountNumber != null && sender.AccountNumber != "" && (sender.Address1 == null || sender.Address1 == ""))
                    {
                        List<Sender> lst = integrationService.GetSenders();
                        if (lst.Count(k => k.AccountNumber == sender.AccountNumber) > 0)
                        {
                            integrationService.SelectSenderByAccount(sender.AccountNumber);
                            Set = true;
                        }
                    }
                }
                catch (Exception)
                {

                }
                // Cleared after both success and failure so the polling loop always ends once the
                // action runs.
                WaitForChange = false;

            }));
            while (WaitForChange) Thread.Sleep(10);
            if (!Set) 
            {
                string msg = "Unable to set sender Acct=`" + origAcct + "`  Name=`" + origName + "`";
                throw new Exception(msg);
            }
        }
        /// <summary>
        /// Handles one batch row. It checks dependencies, picks the integration, requires exactly
        /// one saved shipment for the tracking number, and may switch the sender. It then confirms
        /// through the shipping engine, restores the sender and notifies the integration. The
        /// result is one ConfirmComplete output holding the reply, the request and the saved
        /// record.
        /// </summary>
        public IntegrationBatchReply ProcessItem(BatchInformation information)
        {
            BatchConfirmItem boshipment = new BatchConfirmItem();
            List<ShipmentWriteBackInformation> results = new List<ShipmentWriteBackInformation>();
            ShipmentReply reply = new ShipmentReply();
            Shipment interationShipment = new Shipment();
            bool IntegrationReady = false;
            bool ChangeSender = false;
            Sender sender = null;
            string trackingNumber = "";
            bool needShipmentCreated = false;
            ConfirmShipment csr = new ConfirmShipment();
            IntegrationBatchReply batchReply = new IntegrationBatchReply();
            // The job ID, row index and input object are copied before the try block so that
            // replies for failed rows still identify their row.
            batchReply.BatchJobID = information.UniqueJobID;
            if (information.RowIndex.HasValue) batchReply.RowIndex = information.RowIndex.Value;
            batchReply.InputObject = information.InputObject;
            ShipmentWriteBackInformation data;
            try
            {
                var _Container = information.Container;
                if (information == null)
                {
                    throw new Exception("Batch information not supplied.");
                }
                var _ShipmentProvider = _Container.Resolve<IShipmentProvider>();
                if (_ShipmentProvider == null)
                {
                    throw new Exception("The shipping database is missing, please verify the module is in the framework.");
                }

                if (!(information.InputObject is BatchConfirmItem))
                {
                    throw new Exception("Input item is not a Batch Confirm Item");
                }
                ITransactionStore _storage = _Container.Resolve<ITransactionStore>();
                if (_storage == null)
                {
                    throw new Exception("The Transaction Store is missing, please verify the module is in the framework.");
                }
                IShippingIntegration integration = null;

                // Picks the integration to notify after confirmation. Any exception here leaves no
                // integration and IntegrationReady false, so confirmation still runs without it.
                try
                {
                    ISelectedIntegration _integration = information.Container.Resolve<ISelectedIntegration>();
                    if (_integration != null)
                    {
                        // A wizard counts as ready only if it also implements
                        // IShippingIntegration. If resolving the wizard throws, a
                        // ShippingIntegrationBase is created but IntegrationReady stays false, so
                        // AfterConfirmShipment is not called on it.
                        if (_integration.IsWizard)
                        {
                            try
                            {
                                IShippingIntegrationWizard wizard = information.Container.Resolve<IShippingIntegrationWizard>();
                                if (wizard is IShippingIntegration)
                                {
                                    integration = (IShippingIntegration)wizard;
                                    IntegrationReady = true;
                                }
                            }
                            catch (Exception)
                            {
                                integration = new PriraVik.Shipping.Integration.ShippingIntegrationBase(information.EventAggregator, information.Container, information.Logger, null);
                            }
                        }
                        else if (_integration.IsIntegrationEnabled && _integration.Integration is IShippingIntegration)
                        {
                            integration = (IShippingIntegration)_integration.Integration;
                            IntegrationReady = true;
                        }
                    }

                }
                catch (Exception)
                {
                    IntegrationReady = false;
                    integration = null;
                }
                // A direct cast. Settings of another type throw InvalidCastException, which the
                // outer catch turns into an error reply.
                BatchAdditionalSettings settings = (BatchAdditionalSettings)information.AdditionalSettings;
                if (information.InputObject is BatchConfirmItem)
                {
                    boshipment = (BatchConfirmItem)information.InputObject;
                    trackingNumber = boshipment.TrackingNumber;

                    // Captures the sender selected before this row so it can be selected again
                    // after a temporary switch.
                    sender = information.Container.Resolve<ICurrentSender>().CurrentSender;
                    ShipmentSearchCriteria SearchCriteria = new ShipmentSearchCriteria();
                    SearchCriteria.searchField = PriraVik.BusinessObjects.Shipping.SearchType.TrackingNumber;
                    SearchCriteria.searchType = SearchQualifier.Equals;
                    SearchCriteria.value1 = trackingNumber;

                    List<ShipmentSearchCriteria> criteria = new List<ShipmentSearchCriteria>();
                    criteria.Add(SearchCriteria);
                    results = _ShipmentProvider.Get(criteria);
                    // Exactly one match is required. Zero results and two or more results each
                    // fail the row with their own message.
                    if (results == null || results.Count == 0) { throw new Exception("Shipment `" + trackingNumber + "` could not be found in the Toolbox database"); }
                    if (results.Count > 1) { throw new Exception("Shipment `" + trackingNumber + "` returned more than one shipment in the Toolbox database"); }
                    { 
                        ShipmentWriteBackInformation shipment = results[0];
                        // Copies account, payment, recipient and reference fields from the saved
                        // record into the integration shipment. Its single package gets a weight
                        // of 1 and the same three references.
                        interationShipment.Sender.AccountNumber = shipment.AccountNumber;
                        interationShipment.Payment.AccountNumber = shipment.PaymentAccount;
                        interationShipment.Payment.PaymentType = shipment.PaymentType;
                        interationShipment.Packages.Add(new Package() { Weight = 1, References = new References() { CustomerReference = shipment.CustomerReference, PONumber = shipment.PONumber, InvoiceNumber = shipment.InvoiceNumber } });

                        // A ship date in the past is moved to today before it is copied. A record
                        // dated yesterday is therefore confirmed with today's date, both here and
                        // in the request.
                        if (shipment.ShipDate < System.DateTime.Today) { shipment.ShipDate = System.DateTime.Today; }
                        interationShipment.ShipDate = shipment.ShipDate;
                        interationShipment.Recipient.Address1 = shipment.Address1;
                        interationShipment.Recipient.ContactName = shipment.Contact;
                        interationShipment.Recipient.CompanyName = shipment.Company;
                        interationShipment.Recipient.State = shipment.State;
                        interationShipment.Recipient.Zip = shipment.Zip;
                        interationShipment.Recipient.Country = shipment.Country;


                        interationShipment.References.CustomerReference = shipment.CustomerReference;
                        interationShipment.References.PONumber = shipment.PONumber;
                        interationShipment.References.InvoiceNumber = shipment.InvoiceNumber;

                        if (!string.IsNullOrEmpty(shipment.SenderID))
                        {
                            // Names are compared case-insensitively, so "Main" and "MAIN" need no
                            // switch.
                            if (sender.Name.ToLower() != shipment.SenderID.ToLower())
                            {
                                // Same dispatch-and-poll pattern as SetSender. A failed selection
                                // is swallowed here, but ChangeSender is still set, so the
                                // original sender is selected again later.
                                bool waitingForChange = true;
                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    try
                                    {
                                        var integrationService = _Container.Resolve<IIntegrationInteractionService>();
                                        integrationService.SelectSenderByName(shipment.SenderID);
                                    }
                                    catch (Exception)
                                    {

                                    }
                                    waitingForChange = false;

                                }));
                                while (waitingForChange) Thread.Sleep(10);
                                ChangeSender = true;
                            }
                        }

                        // Email-label and call-tag shipments are rejected before any request is
                        // sent to the engine.
                        if (shipment.SpecialServices.EmailLabels)
                        {
                            throw new Exception("Can not confirm email labels.  Confirmation can only be completed for open ship shipments.");
                        }
                        if (shipment.SpecialServices.CallTags)
                        {
                            throw new Exception("Can not confirm return tags.  Confirmation can only be completed for open ship shipments.");
                        }

                        //convert ship request to confirmshipment
                        csr.ConfirmationMethod = PriraVik.BusinessObjects.Shipping.ConfirmationMethod.Shipment;
                        // Edit type, ETD data, NAFTA role, dimensions and weight come from the
                        // batch row. Service, date, shipment ID and account come from the saved
                        // record.
                        csr.EditConfirmType = boshipment.EditConfirmType;
                        // COD or international shipments request LANNEVEL labels.
                        csr.LANNEVELLabels = shipment.SpecialServices.COD || shipment.SpecialServices.International;
                        csr.ETDData = boshipment.ETDData;
                        csr.NAFTARole = boshipment.NAFTARole;
                        // Only a positive customs value is converted and set. Zero or a negative
                        // value leaves the request's default.
                        if (boshipment.TotalCustomsValue > 0) csr.TotalCustomsValue = Convert.ToDecimal(boshipment.TotalCustomsValue);
                        csr.RecipientCountry = shipment.Country;
                        csr.Service = shipment.ServiceType;
                        csr.ShipDate = shipment.ShipDate;
                        csr.ShipmentID = shipment.OpenShipmentID;
                        csr.ShipperAccount = shipment.AccountNumber;
                        // Dimensions and weight replace the saved values only when the row's
                        // update flags are set.
                        if (boshipment.UpdateDimensions)csr.Dimensions = boshipment.Dimensions;
                        csr.TrackingNumber = trackingNumber;
                        if (boshipment.UpdateWeight) csr.Weight = boshipment.Weight;
                        csr.Printers = settings.Printers;

                        IShippingEngine service = (IShippingEngine)_storage.ResolveTransacationProvider(typeof(IShippingEngine));
                        if (service == null)
                        {
                            throw new Exception("The ship service is missing, please verify the module is in the framework.");
                        }
                        // Only Open shipments can be confirmed. Any other status fails the row,
                        // and the message names that status.
                        if (shipment.Status != ShipmentStatus.Open) throw new Exception("The shipment can not be changed because the status is `" + shipment.Status.ToString() + "`");
                        reply = service.ConfirmShipment(csr);
                    }
                    // ChangeSender is reset before restoring. If SetSender throws, the catch block
                    // then does not try a second restore.
                    if (ChangeSender)
                    {
                        ChangeSender = false;
                        SenderAddress address = new SenderAddress();
                        // Restoring by name with an empty Address1 sends SetSender down its name
                        // lookup.
                        address.ID = sender.Name;
                        SetSender(address, information.Container);
                    }
                    if (IntegrationReady)
                    {
                        Shipment iship = new Shipment();
                        // The integration is given a new empty Shipment together with the engine's
                        // reply.
                        integration.AfterConfirmShipment(iship, reply);
                    }
                }
                else
                {
                    // Only reached if the input is not a BatchConfirmItem, which the earlier type
                    // check already turns into an exception.
                    batchReply.Error = true;
                    batchReply.BatchJobID = information.UniqueJobID;
                    batchReply.Message = "Object supplied is not a `PriraVik.BusinessObjects.Shipping.Shipment`";
                }
            }
            catch (Exception ex)
            {
                // Builds an error reply that keeps the row's tracking number and reports the
                // shipment as still Open, with the exception text as its only added message.
                reply.Error = true;
                reply.TrackingNumber.Add(new TrackingNumbers() { Number = trackingNumber });
                reply.Status = ShipmentStatus.Open;
                reply.Messages.Add(new Message() { Text = ex.Message, Type = MessageType.Error });
                batchReply.BatchJobID = information.UniqueJobID;
                batchReply.InputObject = information.InputObject;
                batchReply.Message = "Error: " + ex.Message.ToString();
                // A row that fails after switching the sender selects the original sender again.
                if (ChangeSender)
                {
                    SenderAddress address = new SenderAddress();
                    address.ID = sender.Name;
                    SetSender(address, information.Container);
                }
            }
            // The saved record is returned when the lookup found any results. Otherwise an empty
            // record is returned, so consumers always get a non-null object.
            data = new ShipmentWriteBackInformation();
            if (results != null && results.Count > 0) data = results[0];
            batchReply.OutputObjects = new List<object>();
            // Exactly one ConfirmComplete is output per row, whether the row succeeded or failed.
            batchReply.OutputObjects.Add(new ConfirmComplete() { Reply = reply, Request = csr, SavedShipmentInformation = data });
            return batchReply;
        }
        /// <summary>
        /// Does nothing unless the selected integration is a wizard. A resolution failure is also
        /// treated as "not a wizard". The work runs on a BackgroundWorker, so this method returns
        /// as soon as the worker starts.
        /// </summary>
        private void IntegrationWizardDelete(DeleteShipment ds, IUnityContainer _container)
        {
            if (ds == null) return;
            try
            {
                var integrationCheck = _container.Resolve<ISelectedIntegration>();
                if (!integrationCheck.IsWizard) return;
            }
            catch (Exception)
            {
                return;
            }

            var _eventaggregator = _container.Resolve<IEventAggregator>();
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = false;
            var database = _container.Resolve<IShipmentProvider>();
            ISelectedIntegration integration = _container.Resolve<ISelectedIntegration>();
            bw.DoWork += (object s, DoWorkEventArgs args) =>
            {
                switch (ds.DeleteMethod)
                {
                    // Package deletes and voids look up one shipment by tracking number.
                    case DeleteType.PieceUnconfirmed:
                    case DeleteType.PieceConfirmed:
                        {
                            var shipment = database.Get(ds.TrackingNumber);
                            // Passes the saved shipment to the integration under the fixed delete
                            // tag string, then publishes a status message naming the tracking
                            // number.
                            integration.SaveObject(shipment, "Delete-01B4-4359-8B4A-9FB7A210C19");
                            _eventaggregator.GetEvent<PriraVik.BusinessObjects.Shipping.Events.ShippingStatusUpdateEvent>().Publish("Intg Delete Package: " + shipment.TrackingNumber);
                        }
                        break;
                    // Shipment deletes and voids select every saved shipment whose open-ship
                    // confirmation number and ship date both equal the request's values.
                    case DeleteType.ShipmentUnconfirmed:
                    case DeleteType.ShipmentConfirmed:
                        List<ShipmentSearchCriteria> criteria = new List<ShipmentSearchCriteria>();
                        // Both criteria use Equals and are combined by the shipment provider's
                        // Get. The same tag and status message are applied to each match, and an
                        // empty result does nothing.
                        criteria.Add(new ShipmentSearchCriteria() { searchField = SearchType.OpenShipIndex, value1 = ds.OpenShipID, searchType = SearchQualifier.Equals });
                        criteria.Add(new ShipmentSearchCriteria() { searchField = SearchType.ShipDate, value1 = ds.ShipDate, searchType = SearchQualifier.Equals });
                        List<ShipmentWriteBackInformation> deleteList = database.Get(criteria);
                        foreach (ShipmentWriteBackInformation shipment in deleteList)
                        {
                            integration.SaveObject(shipment, "Delete-01B4-4359-8B4A-9FB7A210C19");
                            _eventaggregator.GetEvent<PriraVik.BusinessObjects.Shipping.Events.ShippingStatusUpdateEvent>().Publish("Intg Delete Package: " + shipment.TrackingNumber);
                        }
                        break;
                }
            };
            // The completion handler is empty, so results and exceptions from DoWork are not
            // inspected here.
            bw.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) =>
            {
            };
            bw.RunWorkerAsync();
        }

    }
}
