/*
 * Deletes one row of a batch delete job and builds the batch reply for it. The row's
 * BatchDeleteItem identifies a shipment or package by master tracking number, open ship index or
 * tracking number. The code may first switch the current sender, then looks the shipment up in the
 * shipment provider and builds a DeleteShipment from the first match. It sends that to the email
 * label, return tag or shipping engine provider, picked by the shipment's special services.
 * Afterwards it selects the original sender again and tells the selected integration or wizard
 * about the delete. Sender switches are posted to the WPF dispatcher while the calling thread
 * polls a flag every 10 ms, so the caller blocks until the dispatcher has run the posted work.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.DataProviders;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Controllers;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Shipping.Event;
using PriraVik.Desktop.Shipping.Wizard;
using PriraVik.Shipping.Integration;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using Message = PriraVik.BusinessObjects.Shipping.Message;
using SearchQualifier = PriraVik.BusinessObjects.Shipping.SearchQualifier;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// Holds no fields, so each ProcessItem call works only from the BatchInformation it receives
    /// and the services resolved from its container.
    /// </summary>
    public class ShippingBatchDeleteProvider : IIntegrationBatchable
    {
        #region "Private Methods"

        /// <summary>
        /// Selects a sender through the interaction service, only when the sender has no Address1.
        /// A non-empty ID is matched case-insensitively against sender names; otherwise a non-empty
        /// account number is matched exactly. Anything that does not end in a selection throws.
        /// Example: ID empty, AccountNumber "123", Address1 null takes the account branch; if no
        /// listed sender has account "123", it throws "Unable to set sender Acct=`123`  Name=``".
        /// </summary>
        private void SetSender(SenderAddress sender, IUnityContainer _Container)
        {
            // A null sender returns quietly, whereas a sender that cannot be matched throws below.
            if (sender == null) return;

            // Captured by the dispatcher lambda and cleared at its end; the polling loop below
            // waits on it.
            bool     WaitForChange   = true;
            string   acct            = sender.AccountNumber;
            string   name            = sender.ID;

            // Null values become empty so Trim cannot throw; the trimmed values appear only in the
            // error message, while matching uses the untrimmed properties.
            if (acct == null) acct   = "";
            if (name == null) name   = "";

            acct  = acct.Trim();
            name  = name.Trim();
            var ok = false;

            // BeginInvoke queues the selection on the UI dispatcher; the captured ok and
            // WaitForChange variables are the only results passed back to this thread.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    IIntegrationInteractionService c = _Container.Resolve<IIntegrationInteractionService>();

                    // The ID branch takes priority over the account branch. A sender with a
                    // non-empty Address1 enters neither branch, so ok stays false and the method
                    // throws.
                    if ((sender.ID != null) && (sender.ID != "") && ((sender.Address1 == null) || (sender.Address1 == "")))
                    {
                        List<Sender> senders            = c.GetSenders();

                        // Both sides are lowercased, so "Main" and "MAIN" count as the same
                        // sender; SelectSenderByName receives the ID as given.
                        if ( senders.Count(k => k.Name.ToLower() == sender.ID.ToLower()) > 0 )
                        {
                            c.SelectSenderByName(sender.ID);
                            ok = true;
                        }
                    }
                    else if ((sender.AccountNumber != null) && (sender.AccountNumber != "") && ((sender.Address1 == null) || (sender.Address1 == "")))
                    {
                        List<Sender> senders            = c.GetSenders();

                        // Account numbers are compared exactly, case and whitespace included.
                        if ( senders.Count(k => k.AccountNumber == sender.AccountNumber) > 0 )
                        {
                            c.SelectSenderByAccount(sender.AccountNumber);
                            ok = true;
                        }
                    }
                }
                catch (Exception ce)
                {

                }

                // Placed after the catch so the polling loop ends even when resolving or selecting
                // throws.
                WaitForChange = false;
            }), null);

            while (WaitForChange) Thread.Sleep(10);

            // Exceptions swallowed inside the lambda leave ok false, so every failed selection
            // surfaces here as one exception.
            if (!ok)
            {
                string s = "Unable to set sender Acct=`"+acct+"`  Name=`"+name+"`";
                throw new Exception(s);
            }
        }
        #endregion

        #region "ProcessItem

        /// <summary>
        /// Always returns a reply rather than throwing. Failures inside the try are turned into
        /// error fields. OutputObjects gets one BatchDeleteReply per matched shipment row, all
        /// sharing the same DeleteReply, or a single placeholder when nothing was found.
        /// </summary>
        public IntegrationBatchReply ProcessItem(BatchInformation information)
        {
            // Defaults are set before the try so the code after the catch can run whatever point
            // was reached; a fresh DeleteReply starts with no error.
            BatchDeleteItem                        deleteItem = new BatchDeleteItem();
            List<ShipmentWriteBackInformation>     shipments  = new List<ShipmentWriteBackInformation>();
            BatchDeleteReply                       fault      = new BatchDeleteReply();
            DeleteReply                            reply      = new DeleteReply();
            DeleteShipment                         ds         = new DeleteShipment();
            bool                                   hasWizard  = false;
            bool                                   senderSet  = false;
            Sender                                 originalSender = null;
            String                                 identifier = "";
            bool                                   isVoid     = false;

            // Job ID, row index and input object are copied before the try so even a failing row
            // can be traced back to its input.
            IntegrationBatchReply reply_batch = new IntegrationBatchReply();
            reply_batch.BatchJobID            = information.UniqueJobID;
            if (information.RowIndex.HasValue)
            {
                reply_batch.RowIndex          = information.RowIndex.Value;
            }

            reply_batch.InputObject           = information.InputObject;

            try
            {
                IUnityContainer _Container = information.Container;
                if (information == null)
                {
                    throw new Exception("Batch information not supplied.");
                }

                IShipmentProvider database     = _Container.Resolve<IShipmentProvider>();
                if (database == null)
                {
                    throw new Exception("The shipping database is missing, please verify the module is in the framework.");
                }

                if (!(information.InputObject is BatchDeleteItem))
                {
                    throw new Exception("Input item is not a Batch Delete Item");
                }

                ITransactionStore transactionstore = _Container.Resolve<ITransactionStore>();
                if (transactionstore == null)
                {
                    throw new Exception("The Transaction Store is missing, please verify the module is in the framework.");
                }

                // Wizard integrations come from the container and count only if they implement
                // IShippingIntegration. If resolving throws, a ShippingIntegrationBase is used but
                // hasWizard stays false. An enabled non-wizard integration also sets hasWizard.
                // Any outer failure clears both.
                IShippingIntegration integration = null;

                try
                {
                    ISelectedIntegration i           = information.Container.Resolve<ISelectedIntegration>();
                    if (i != null)
                    {
                        if (i.IsWizard)
                        {
                            try
                            {
                                IShippingIntegrationWizard w = information.Container.Resolve<IShippingIntegrationWizard>();
                                if (w is IShippingIntegration)
                                {
                                    integration = (IShippingIntegration)w;
                                    hasWizard  = true;
                                }
                            }
                            catch (Exception)
                            {
                                integration                      = new ShippingIntegrationBase(information.EventAggregator, information.Container, information.Logger, null);
                            }
                        }
                        else if ((i.IsIntegrationEnabled) && (i.Integration is IShippingIntegration))
                        {
                            integration = (IShippingIntegration)i.Integration;
                            hasWizard  = true;
                        }
                    }
                }
                catch (Exception)
                {
                    hasWizard = false;
                    integration        = null;
                }

                // The cast throws InvalidCastException for any other settings type, which the
                // outer catch reports as a row error.
                BatchAdditionalSettings            batchAdditionalSettings = (BatchAdditionalSettings)information.AdditionalSettings;

                if (information.InputObject is BatchDeleteItem)
                {
                    deleteItem                 = (BatchDeleteItem)information.InputObject;
                    identifier                 = deleteItem.Identifier;

                    // Captured before any switch so it can be selected again after the delete or
                    // after a failure.
                    originalSender             = information.Container.Resolve<ICurrentSender>().CurrentSender;
                    SenderAddress newsender    = new SenderAddress();
                    newsender.AccountNumber    = deleteItem.AccountNumber;
                    newsender.ID               = deleteItem.SenderID;

                    // SenderID takes priority over AccountNumber; when both are empty the current
                    // sender stays selected.
                    if (!string.IsNullOrEmpty(deleteItem.SenderID))
                    {
                        SetSender(newsender, _Container);
                        // Set only after SetSender returns, so a failed switch throws with
                        // senderSet still false and the catch does not try to restore.
                        senderSet = true;
                    }
                    else if (!string.IsNullOrEmpty(deleteItem.AccountNumber))
                    {
                        SetSender(newsender, _Container);
                        senderSet = true;
                    }

                    // Tracking number is the default search field; the switch overrides it, and
                    // any other identifier type keeps the default.
                    ShipmentSearchCriteria crit = new ShipmentSearchCriteria() { searchField = SearchType.TrackingNumber, searchType = SearchQualifier.Equals, value1 = deleteItem.Identifier };

                    switch (deleteItem.DeleteIdentifierType)
                    {
                        case BatchDeletePackageType.MasterTrackingNumber: crit.searchField = SearchType.MasterTrackingNumber; break;
                        case BatchDeletePackageType.OpenShipID: crit.searchField = SearchType.OpenShipIndex; break;
                        case BatchDeletePackageType.TrackingNumber: crit.searchField = SearchType.TrackingNumber; break;
                    }

                    List<ShipmentSearchCriteria> searches = new List<ShipmentSearchCriteria>();
                    searches.Add(crit);
                    shipments = database.Get(searches);

                    // A whole-shipment delete needs a master tracking number or open ship index;
                    // only package deletes accept a plain tracking number.
                    if (deleteItem.DeleteType == BatchDeleteShipmentType.Shipment)
                    {
                        if (deleteItem.DeleteIdentifierType == BatchDeletePackageType.TrackingNumber)
                        {
                            throw new Exception("Please supply a master tracking number or open ship index when deleting a shipment.  A tracking number can be supplied when deleting at the package level."); 
                        }
                    }

                    // A missing shipment becomes a row error, and the output falls back to the
                    // placeholder reply built from the identifier.
                    if ((shipments == null) || (shipments.Count == 0)) 
                    {
                        throw new Exception("Shipment `"+deleteItem.Identifier+"` could not be found in the Toolbox database");
                    }

                    {
                        // Only the first match supplies the delete request; all matches are still
                        // reported in the outputs and, for shipment deletes, in the integration
                        // notifications.
                        ShipmentWriteBackInformation shipment = shipments[0];

                        if ((!string.IsNullOrEmpty(shipment.SenderID)))
                        {
                            // When the shipment's stored sender differs from the current sender's
                            // name (ignoring case), that sender is selected by name. Failures here
                            // are swallowed, unlike in SetSender, so the delete goes ahead with
                            // whatever sender is selected. senderSet still marks the original for
                            // restoring.
                            if (originalSender.Name.ToLower() != shipment.SenderID.ToLower())
                            {
                                bool waitingForChange = true;

                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    try
                                    {
                                        IIntegrationInteractionService c = _Container.Resolve<IIntegrationInteractionService>();
                                        c.SelectSenderByName(shipment.SenderID);
                                    }
                                    catch (Exception)
                                    {

                                    }
                                    waitingForChange = false;
                                }), null);

                                while (waitingForChange) Thread.Sleep(10);
                                senderSet = true;
                            }
                        }

                        // Copies the stored shipment's identity, account, return tag and payment
                        // fields into the request the providers receive.
                        ds                            = new DeleteShipment();
                        ds.AccountNumber              = shipment.AccountNumber;
                        ds.CountryCode                = shipment.Country;
                        ds.MasterTrackingNumber       = shipment.MasterTrackingNumber;
                        ds.MeterNumber                = shipment.MeterNumber;
                        ds.OpenShipID                 = shipment.OpenShipmentID;
                        ds.Service                    = shipment.ServiceType;
                        ds.ShipDate                   = shipment.ShipDate;
                        ds.Status                     = shipment.Status;
                        ds.TrackingNumber             = shipment.TrackingNumber;
                        ds.TransactionProvider        = shipment.TransactionPlatform;
                        ds.ReturnTagConfirmationNumber= shipment.ConfirmationNumber;
                        ds.ReturnTagLocationID        = shipment.OriginLocationID;
                        ds.ReturnTagDispatchDate      = shipment.DispatchDate;
                        ds.PaymentAccount             = shipment.PaymentAccount;
                        ds.PaymentType                = shipment.PaymentType;

                        // Package and Open gives PieceUnconfirmed; Package with any other status
                        // gives PieceConfirmed. Shipment and Open gives ShipmentUnconfirmed;
                        // otherwise ShipmentConfirmed. Both confirmed cases set isVoid, which is
                        // passed to the integration. Example: deleting a package from a shipment
                        // whose status is not Open yields PieceConfirmed with isVoid true.
                        if (deleteItem.DeleteType == BatchDeleteShipmentType.Package)
                        {
                            if (shipment.Status == ShipmentStatus.Open)
                            {
                                ds.DeleteMethod = DeleteType.PieceUnconfirmed;
                            }
                            else
                            {
                                ds.DeleteMethod = DeleteType.PieceConfirmed;
                                isVoid          = true;
                            }
                        }
                        else
                        {
                            if (shipment.Status == ShipmentStatus.Open)
                            {
                                ds.DeleteMethod = DeleteType.ShipmentUnconfirmed;
                            }
                            else
                            {
                                ds.DeleteMethod = DeleteType.ShipmentConfirmed;
                                isVoid          = true;
                            }
                        }

                        // Email labels are checked before call tags, and the shipping engine
                        // handles everything else. Each provider is resolved from the transaction
                        // store by interface type, and a null provider becomes a row error.
                        if (shipment.SpecialServices.EmailLabels)
                        {
                            IEmailLabel el = (IEmailLabel)transactionstore.ResolveTransacationProvider(typeof(IEmailLabel));
                            if (el == null)
                            {
                                throw new Exception("The email label service is missing, please verify the module is in the framework.");
                            }

                            if ((ds.DeleteMethod == DeleteType.ShipmentConfirmed)  || (ds.DeleteMethod == DeleteType.ShipmentUnconfirmed))
                            {
                                ds.TrackingNumber = shipment.TrackingNumber;
                                reply = el.DeleteEmailLabel(ds);
                            }
                            else
                            {
                                reply = el.DeleteEmailLabel(ds);
                            }
                        }
                        else if (shipment.SpecialServices.CallTags)
                        {
                            IReturnTag rt = (IReturnTag)transactionstore.ResolveTransacationProvider(typeof(IReturnTag));
                            if (rt == null)
                            {
                                throw new Exception("The return tag service is missing, please verify the module is in the framework.");
                            }

                            reply = rt.DeleteTag(ds);
                        }
                        else
                        {
                            IShippingEngine se = (IShippingEngine)transactionstore.ResolveTransacationProvider(typeof(IShippingEngine));
                            if (se == null)
                            {
                                throw new Exception("The ship service is missing, please verify the module is in the framework.");
                            }

                            reply = se.DeleteShipment(ds);
                        }
                    }

                    // Selects the original sender again after a delete that did not throw. The
                    // flag is cleared first, so if this SetSender throws, the catch does not
                    // attempt a second restore.
                    if (senderSet)
                    {
                        senderSet            = false;
                        SenderAddress sa     = new SenderAddress();
                        sa.ID                = originalSender.Name;
                        SetSender(sa, information.Container);
                    }


                    // With an integration, a shipment delete reports the shipment once and then
                    // each matched row as a package; a package delete reports just the one piece.
                    // Without one, IntegrationWizardDelete runs, which does nothing unless the
                    // selected integration is a wizard.
                    if (hasWizard)
                    {
                        if (deleteItem.DeleteType == BatchDeleteShipmentType.Package)
                        {
                            integration.AfterDeletePackage(ds.TrackingNumber, ds.MasterTrackingNumber, ds.OpenShipID, isVoid);
                        }
                        else
                        {
                            integration.AfterDeleteShipment(ds.MasterTrackingNumber, ds.OpenShipID, isVoid);

                            foreach (ShipmentWriteBackInformation pieces in shipments)
                            {
                                integration.AfterDeletePackage(pieces.TrackingNumber, ds.MasterTrackingNumber, ds.OpenShipID, isVoid);
                            }
                        }
                    }
                    else 
                    {
                        IntegrationWizardDelete(ds, _Container);
                    }
                }
                else
                {
                    reply_batch.Error = true;
                    reply_batch.BatchJobID = information.UniqueJobID;
                    reply_batch.Message = "Object supplied is not a `PriraVik.BusinessObjects.Shipping.Shipment`";
                }

            }
            catch (Exception t)
            {
                // The error reply carries the requested identifier under the form ID "ERROR"; the
                // identifier is empty if the failure happened before the item was read.
                reply.Error                       = true;
                reply.TrackingNumber              = new TrackingNumbers()         { FormID = "ERROR",              Number             = identifier };
                reply.Messages.Add(new Message()  { PackageNumber = 0,            Text   = "Error deleting shipment: " + t.Message, Type = MessageType.Error });

                reply_batch.Error                 = true;
                reply_batch.BatchJobID            = information.UniqueJobID;
                reply_batch.InputObject           = information.InputObject;
                reply_batch.Message               = "Error: " + t.Message.ToString();

                // A row that fails after switching the sender selects the original sender again.
                if (senderSet)
                {
                    SenderAddress sa     = new SenderAddress();
                    sa.ID                = originalSender.Name;
                    SetSender(sa, information.Container);
                }
            }

            // Built after the try/catch so both successful and failed rows get output objects.
            reply_batch.OutputObjects             = new List<object>();

            foreach (ShipmentWriteBackInformation info in shipments)
            {
                BatchDeleteReply x           = new BatchDeleteReply();
                x.DatabaseInformation        = info;
                x.DeleteStatus               = reply;

                reply_batch.OutputObjects.Add(x);
            }

            // The placeholder puts the requested identifier into all three identifier fields,
            // since the identifier type is not applied here.
            if ((reply_batch.OutputObjects == null) || (reply_batch.OutputObjects.Count < 1))
            {
                BatchDeleteReply x           = new BatchDeleteReply();
                x.DatabaseInformation        = new ShipmentWriteBackInformation { TrackingNumber = deleteItem.Identifier, MasterTrackingNumber = deleteItem.Identifier, OpenShipmentID = deleteItem.Identifier };
                x.DeleteStatus               = reply;
                reply_batch.OutputObjects.Add(x);
            }

            // Errors reported by the provider also mark the batch row as failed. The message is
            // rebuilt from every message text, each followed by a newline, and replaces any
            // earlier text. Example: messages "A" and "B" give "A" newline "B" newline.
            if (reply.Error)
            {

                reply_batch.Error          = true;
                string err                 = "";

                foreach (Message m in reply.Messages) err = err + m.Text + Environment.NewLine;
                reply_batch.Message        = err;
            }

            return reply_batch;
        }
        #endregion

        #region "Private Methods"

        /// <summary>
        /// Returns when ds is null, when the selected integration is not a wizard, or when
        /// resolving it throws. Otherwise a BackgroundWorker looks up the affected rows and hands
        /// each to SaveObject with a fixed tag string, publishing a status update for each. The
        /// method returns without waiting, so this work can finish after ProcessItem has returned.
        /// </summary>
        private void IntegrationWizardDelete(DeleteShipment ds, IUnityContainer _container)
        {
            if (ds == null) return;

            try
            {
                ISelectedIntegration i = _container.Resolve<ISelectedIntegration>();
                if (!i.IsWizard) return;
            }
            catch (Exception)
            {
                return;
            }

            IEventAggregator _eventaggregator = _container.Resolve<IEventAggregator>();
            BackgroundWorker w                = new BackgroundWorker();
            w.WorkerReportsProgress           = true;
            w.WorkerSupportsCancellation      = false;

            IShipmentProvider database        = _container.Resolve<IShipmentProvider>();
            ISelectedIntegration integration  = _container.Resolve<ISelectedIntegration>();

            w.DoWork += (s, args) =>
            {
                // Piece deletes look up a single row by tracking number; shipment deletes pass
                // open ship index and ship date criteria together. Any other delete method does
                // nothing.
                switch (ds.DeleteMethod)
                {
                    case DeleteType.PieceUnconfirmed:
                    case DeleteType.PieceConfirmed:
                    {
                        ShipmentWriteBackInformation   shipment = database.Get(ds.TrackingNumber);
                        // Passes the same fixed tag string as the shipment branch below.
                        integration.SaveObject(shipment, "Delete-01B4-4359-8B4A-9FB7A210C19");
                        _eventaggregator.GetEvent<ShippingStatusUpdateEvent>().Publish("Intg Delete Package: "+ shipment.TrackingNumber);
                    }
                    break;

                    case DeleteType.ShipmentUnconfirmed:
                    case DeleteType.ShipmentConfirmed:
                    {
                        List<ShipmentSearchCriteria> searches = new List<ShipmentSearchCriteria>();
                        searches.Add(new ShipmentSearchCriteria()
                        {
                            searchField                       = SearchType.OpenShipIndex,
                            value1                            = ds.OpenShipID,
                            searchType                        = SearchQualifier.Equals
                        });

                        searches.Add(new ShipmentSearchCriteria()
                        {
                            searchField                       = SearchType.ShipDate,
                            value1                            = ds.ShipDate,
                            searchType                        = SearchQualifier.Equals
                        });

                        List<ShipmentWriteBackInformation> ss = database.Get(searches);

                        foreach (ShipmentWriteBackInformation shipment in ss)
                        {
                            integration.SaveObject(shipment, "Delete-01B4-4359-8B4A-9FB7A210C19");
                            _eventaggregator.GetEvent<ShippingStatusUpdateEvent>().Publish("Intg Delete Package: " + shipment.TrackingNumber);
                        }
                    }
                    break;
                }
            };

            w.RunWorkerCompleted += (s, args) =>
            {
            };

            // Starts DoWork on a background thread and returns immediately.
            w.RunWorkerAsync();
        }

        #endregion
    }
}
