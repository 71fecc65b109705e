/*
 * Receives shipment, confirmation, delete, IPD and batch events from a Prism event aggregator and
 * stores them in the local database on a background worker. Every subscribed handler only puts its
 * payload on one shared ConcurrentQueue, so the publishing thread never waits for database work.
 * One BackgroundWorker started by the constructor runs WriteBackData, which takes items from the
 * queue in arrival order and routes each one by its runtime type to a writeback or delete method.
 * Those methods resolve their database providers from the Unity container when they run. Each
 * method collects provider failures and exception text into one message, and if that message is
 * not empty it publishes it as a DisplayErrorEvent; successful steps publish their own completion
 * events. Clearing _contineWriteBack, as Exit does, stops the worker only after the queue has been
 * drained.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq;
using System.Threading;

using DatabaseStatus = PriraVik.BusinessObjects.DatabaseStatus;

namespace PriraVik.Shipping.Data.SQLProvider
{
    /// <summary>
    /// Producers on the publishing threads and the single consumer on the worker thread share only
    /// two things: the _WriteBackItems queue and the _contineWriteBack run flag. The public
    /// writeback methods can also be called directly, and they then run on the caller's thread
    /// instead of the worker's.
    /// </summary>
    public class HandleShipmentWriteback : IHandleShipmentWriteback
    {
        #region Private Variables..

        /// <summary>
        /// Used in both directions: the constructor subscribes the Queue handlers through it, and
        /// the worker thread publishes completion and DisplayErrorEvent notifications through it.
        /// </summary>
        private IEventAggregator _eventaggregator;
        /// <summary>
        /// Nothing resolved from the container is cached. Each writeback resolves its providers,
        /// and IUser where it needs one, at the moment the item is processed, so a given item uses
        /// whatever registrations exist at that time.
        /// </summary>
        private IUnityContainer _container;
        /// <summary>
        /// May be null; loggingEnabled checks for null before LogItem uses it, so having no logger
        /// just turns logging off.
        /// </summary>
        private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _logger;
        private Thread _Thread;
        /// <summary>
        /// Holds payloads of several unrelated types as Object, and WriteBackData tells them apart
        /// with type tests. It is a concurrent queue because event handlers enqueue on publisher
        /// threads while the background worker dequeues.
        /// </summary>
        ConcurrentQueue<Object> _WriteBackItems;

        #endregion

        #region Constructor..
        /// <summary>
        /// Class used to handle the data insertion and deletion in local database.
        /// </summary>
        /// <param name="eventaggregator"></param>
        /// <param name="container"></param>
        /// <param name="logger"></param>
        public HandleShipmentWriteback(IEventAggregator eventaggregator, IUnityContainer container, Client.Infrastructure.Adapters.Logging.ILogger logger)
        {
            // The queue has to exist before the subscriptions below, because any of the handlers
            // may be invoked as soon as its event is subscribed.
            _WriteBackItems = new ConcurrentQueue<Object>();
            _eventaggregator = eventaggregator;
            _container = container;
            _logger = logger;
            _WriteBackItems = new ConcurrentQueue<Object>();
            // With Prism's default subscription options these handlers run on the publisher's
            // thread. That is why they only enqueue: the database work happens later on the
            // worker.
            _eventaggregator.GetEvent<AfterShipmentEventEvent>().Subscribe(QueueShipmentWriteback);
            _eventaggregator.GetEvent<DeleteShipmentFromDatabaseEvent>().Subscribe(QueueShipmentDelete);
            _eventaggregator.GetEvent<ConfirmShipmentEvent>().Subscribe(QueueConfirmShipmentWriteback);
            // The application exit notification clears the run flag. Items that are already queued
            // are still written before the worker stops.
            _eventaggregator.GetEvent<Client.Infrastructure.Events.ExitApplicationNotification>().Subscribe(Exit);
            _eventaggregator.GetEvent<AfterIPDConfirmEvent>().Subscribe(QueueConfirmIPDWriteback);
            _eventaggregator.GetEvent<AfterDeleteIPDEvent>().Subscribe(QueueDeleteIPD);
            // Batch payloads are filtered in SaveBatch before they are queued, and they are stored
            // as batch error rows rather than as shipments.
            _eventaggregator.GetEvent<SaveBatchShipmentEvent>().Subscribe(SaveBatch);

            
            
            // The worker's DoWork runs on a thread-pool thread. The loop it starts is stopped
            // through the _contineWriteBack flag, not through the worker's cancellation API.
            BackgroundWorker back = new BackgroundWorker();
            back.WorkerReportsProgress = true;
            back.WorkerSupportsCancellation = true;
            back.DoWork += (s, args) =>
            {
                WriteBackData();
            };
            // Starts WriteBackData right away. The constructor returns while the loop keeps
            // running for as long as the flag is set or items remain in the queue.
            back.RunWorkerAsync();
            
        }
        /// <summary>
        /// Clears the same run flag that Exit clears.
        /// </summary>
        ~HandleShipmentWriteback()
        {
            _contineWriteBack = false;
        }

        /// <summary>
        /// Drops any batch whose BatchTypeID contains HOLDFILE in any letter case and queues every
        /// other batch for WriteBackBatchError. For example, "holdFile-Import" becomes
        /// "HOLDFILE-IMPORT", which matches, so nothing is queued. BatchTypeID must not be null,
        /// because ToUpper is called on it directly inside the publisher's call.
        /// </summary>
        private void SaveBatch(SaveBatchShipmentPayload b)
        {
            if (b.BatchTypeID.ToUpper().Contains("HOLDFILE"))
                return;
            _WriteBackItems.Enqueue(b);
        }

        #endregion

        #region private methods
        /// <summary>
        /// The string argument is ignored. Clearing the flag lets WriteBackData finish whatever is
        /// already queued and then leave its loop.
        /// </summary>
        private void Exit(string s)
        {
            _contineWriteBack = false;

        }

        /// <summary>
        /// The loop condition for WriteBackData. It starts true and is cleared from other threads
        /// by Exit or by the finalizer.
        /// </summary>
        private bool _contineWriteBack = true;
        private void QueueIPDCreate(AfterIPDCreatePayload p)
        {
            if (p != null)
            {
                _WriteBackItems.Enqueue(p);
            }
        }

        /// <summary>
        /// Marks an IPD as deleted in three stores in order: it updates the IPD row, cascades
        /// Deleted to every shipment whose master is the IPD's tracking number, and removes the
        /// open-shipment row found by IOR code and ship date. Only then does it announce "Delete
        /// IPD". If any of the three providers is missing, the first missing one is named in the
        /// message and nothing is written.
        /// </summary>
        private void DeleteIPD(DeleteIPDPayload p)
        {
            if (p != null)
            {

                // Collects the missing-provider text or the exception details. An empty string at
                // the end means the whole sequence succeeded.
                String message = "";
                try
                {
                    IShipmentProvider shipmentProvider = _container.Resolve<IShipmentProvider>();
                    IOpenShippingProvider openShipProvider = _container.Resolve<IOpenShippingProvider>();
                    IIPDProvider ipdProvider = _container.Resolve<IIPDProvider>();

                    if (shipmentProvider == null)
                        message = "The shipping database provider is missing from the framework.  Please verify that database provider is installed on the system.";
                    else if (openShipProvider == null)
                        message = "The open shipping database provider is missing from the framework.  Please verify that database provider is installed on the system.";
                    else if (ipdProvider == null)
                        message = "The IPD shipping database provider is missing from the framework.  Please verify that database provider is installed on the system.";
                    else
                    {
                        // Status is set on the payload's IPD before Update, so the stored row
                        // carries Deleted.
                        IPD ipd = p.Reply.IPD;
                        ipd.Status = ShipmentStatus.Deleted;
                        ipdProvider.Update(ipd);
                        // The steps run in order without a transaction. If this call throws, the
                        // IPD row is already marked Deleted, but the open shipment is not removed
                        // and AfterIPDDatabaseEvent is not published.
                        shipmentProvider.UpdateByMaster(ipd.TrackingNumber, ShipmentStatus.Deleted);

                        //Remove from open shipment database
                        openShipProvider.DeleteOpenShipment(ipd.FormattedIORCode, ipd.ShipDate);

                        // Listeners are told which operation finished through the string payload
                        // "Delete IPD".
                        _eventaggregator.GetEvent<AfterIPDDatabaseEvent>().Publish("Delete IPD");

                    }
                }
                catch (Exception e)
                {
                    // Appends the exception message, then the inner exception's message when there
                    // is one, then the stack trace. The error dialog therefore shows the full
                    // detail, not just a summary.
                    message += "\nDatabase Insert Error: " + e.Message.ToString();
                    if (e.InnerException != null) message += e.InnerException.Message + "\n";
                    message += e.StackTrace + "\n";
                }

                // Any collected text, whether a missing provider or an exception, ends up in a
                // single DisplayErrorEvent. The Method label "WritebackIPD" is the same one the
                // other IPD methods use.
                if (message != "")
                {
                    DisplayErrorPayload load = new DisplayErrorPayload()
                    {
                        ErrorTitle = "Database Error",
                        DisplayDetail = true,
                        Message = message,
                        Method = "WritebackIPD",
                        ModuleName = "PriraVik.Shiping.Data.SQLProvider"
                    };
                    _eventaggregator.GetEvent<DisplayErrorEvent>().Publish(load);
                }
            }

        }

        /// <summary>
        /// Subscribed to AfterDeleteIPDEvent. A null payload is ignored; anything else is queued
        /// for DeleteIPD on the worker.
        /// </summary>
        private void QueueDeleteIPD(DeleteIPDPayload p)
        {
            if (p != null)
            {
                _WriteBackItems.Enqueue(p);
            }
        }

        /// <summary>
        /// Inserts the reply's IPD with status Pending, but only when no usable row exists yet for
        /// its tracking number. Processing the same reply twice therefore does not insert it twice.
        /// "Create IPD" is published whether or not an insert happened.
        /// </summary>
        private void WritebackIPDCreate(AfterIPDCreatePayload p)
        {
            if (p != null)
            {

                String message = "";
                try
                {
                    IIPDProvider ipdProvider = _container.Resolve<IIPDProvider>();

                    if (ipdProvider == null)
                        message = "The IPD shipping database provider is missing from the framework.  Please verify that database provider is installed on the system.";
                    else
                    {
                        IPD ipd = p.Reply.IPD;
                        ipd.Status = ShipmentStatus.Pending;
                        IPD existingIPD = ipdProvider.Get(ipd.TrackingNumber);
                        // A lookup result counts as missing when it is null or when its
                        // TrackingNumber is null or empty. For example, a returned IPD whose
                        // TrackingNumber is "" still leads to an insert.
                        if (existingIPD == null || existingIPD.TrackingNumber == null || existingIPD.TrackingNumber == "")
                        {
                            ipdProvider.Insert(ipd);
                        }

                        _eventaggregator.GetEvent<AfterIPDDatabaseEvent>().Publish("Create IPD");
                    }
                }
                catch (Exception e)
                {
                    message += "\nDatabase Insert Error: " + e.Message.ToString();
                    if (e.InnerException != null) message += e.InnerException.Message + "\n";
                    message += e.StackTrace + "\n";
                }

                if (message != "")
                {
                    DisplayErrorPayload load = new DisplayErrorPayload()
                    {
                        ErrorTitle = "Database Error",
                        DisplayDetail = true,
                        Message = message,
                        Method = "WritebackIPD",
                        ModuleName = "PriraVik.Shiping.Data.SQLProvider"
                    };
                    _eventaggregator.GetEvent<DisplayErrorEvent>().Publish(load);
                }
            }
        }

        /// <summary>
        /// The confirm path for an IPD: the IPD row becomes Confirmed, the shipments under its
        /// master tracking number are updated, and its open-shipment row is removed. All three
        /// providers must resolve; otherwise the first missing one is reported and nothing is
        /// written.
        /// </summary>
        private void WritebackIPD(AfterIPDConfirmPayload p)
        {
            if (p != null)
            {

                String message = "";
                try
                {
                    IShipmentProvider shipmentProvider = _container.Resolve<IShipmentProvider>();
                    IOpenShippingProvider openShipProvider = _container.Resolve<IOpenShippingProvider>();
                    IIPDProvider ipdProvider = _container.Resolve<IIPDProvider>();

                    if (shipmentProvider == null)
                        message = "The shipping database provider is missing from the framework.  Please verify that database provider is installed on the system.";
                    else if (openShipProvider == null)
                        message = "The open shipping database provider is missing from the framework.  Please verify that database provider is installed on the system.";
                    else if (ipdProvider == null)
                        message = "The IPD shipping database provider is missing from the framework.  Please verify that database provider is installed on the system.";
                    else
                    {
                        IPD ipd = p.Reply.IPD;
                        ipd.Status = ShipmentStatus.Confirmed;
                        ipdProvider.Update(ipd);
                        // The IPD itself is stored as Confirmed, while the shipments whose master
                        // is its tracking number are set to Consolidated.
                        shipmentProvider.UpdateByMaster(ipd.TrackingNumber, ShipmentStatus.Consolidated);

                        //Remove from open shipment database
                        openShipProvider.DeleteOpenShipment(ipd.FormattedIORCode, ipd.ShipDate);

                        // The confirm path publishes the same "Create IPD" text as
                        // WritebackIPDCreate, so listeners cannot tell the two apart from the
                        // payload.
                        _eventaggregator.GetEvent<AfterIPDDatabaseEvent>().Publish("Create IPD");
                    }
                }
                catch (Exception e)
                {
                    message += "\nDatabase Insert Error: " + e.Message.ToString();
                    if (e.InnerException != null) message += e.InnerException.Message + "\n";
                    message += e.StackTrace + "\n";
                }

                if (message != "")
                {
                    DisplayErrorPayload load = new DisplayErrorPayload()
                    {
                        ErrorTitle = "Database Error",
                        DisplayDetail = true,
                        Message = message,
                        Method = "WritebackIPD",
                        ModuleName = "PriraVik.Shiping.Data.SQLProvider"
                    };
                    _eventaggregator.GetEvent<DisplayErrorEvent>().Publish(load);
                }
            }
        }

        /// <summary>
        /// Stores one BatchErrorItem for a queued batch payload. The item carries the address, the
        /// first reply message, the batch identifiers, the row index and the shipment itself. Any
        /// exception along the way, including one from a missing nested object, is reported with
        /// Method "WritebackBatchError".
        /// </summary>
        private void WriteBackBatchError(SaveBatchShipmentPayload p)
        {
            if (p != null)
            {
                String message = "";
                try
                {
                    IBatchErrorsProvider provider = _container.Resolve<IBatchErrorsProvider>();

                    if (provider == null)
                        message = "The batch error database provider is missing from the framework.  Please verify that database provider is installed on the system.";
                    else
                    {
                        var error = new BatchErrorItem();
                        // Outbound shipments take the address from Recipient. Every other
                        // ShipmentType takes it from Returns.Sender, so for those types Returns
                        // must be present.
                        if (p.Shipment.ShipmentType == ShipmentType.Shipment)
                        {
                            error.Address1 = p.Shipment.Recipient.Address1;
                            error.City = p.Shipment.Recipient.City;
                            error.Company = p.Shipment.Recipient.CompanyName;
                            error.Contact = p.Shipment.Recipient.ContactName;
                            error.Country = p.Shipment.Recipient.Country;
                            error.State = p.Shipment.Recipient.State;
                            error.Zip = p.Shipment.Recipient.Zip;
                        }
                        else
                        {
                            error.Address1 = p.Shipment.Returns.Sender.Address1;
                            error.City = p.Shipment.Returns.Sender.City;
                            error.Company = p.Shipment.Returns.Sender.CompanyName;
                            error.Contact = p.Shipment.Returns.Sender.ContactName;
                            error.Country = p.Shipment.Returns.Sender.Country;
                            error.State = p.Shipment.Returns.Sender.State;
                            error.Zip = p.Shipment.Returns.Sender.Zip;

                        }

                        // Only the first reply message is stored. If the Messages collection is
                        // empty this line throws, and the catch below reports it as a database
                        // insert error.
                        error.Error = p.Reply.Messages[0].Text;
                        error.BatchID = p.BatchJobID;
                        error.BatchTypeID = p.BatchTypeID;
                        // InsertDate is the local time at which the worker processes the item, not
                        // the time the batch event was raised.
                        error.InsertDate = DateTime.Now;
                        // RowIndex is nullable. When it is null, RecordIndex keeps the value the
                        // new BatchErrorItem started with.
                        if (p.RowIndex != null)
                            error.RecordIndex = p.RowIndex.Value;
                        error.OpenShipmentID = p.Shipment.ID;
                        error.ShipDate = p.Shipment.ShipDate;
                        error.Shipment = p.Shipment;
                        // The row is inserted under the shipment's own UserID and GroupID, not
                        // those of the resolved IUser.
                        var n = provider.Insert(error, p.Shipment.UserID, p.Shipment.GroupID);

                    }
                }
                catch (Exception e)
                {
                    message += "\nDatabase Insert Error: " + e.Message.ToString();
                    if (e.InnerException != null) message += e.InnerException.Message + "\n";
                    message += e.StackTrace + "\n";
                }

                if (message != "")
                {
                    DisplayErrorPayload load = new DisplayErrorPayload()
                    {
                        ErrorTitle = "Database Error",
                        DisplayDetail = true,
                        Message = message,
                        Method = "WritebackBatchError",
                        ModuleName = "PriraVik.Shiping.Data.SQLProvider"
                    };
                    _eventaggregator.GetEvent<DisplayErrorEvent>().Publish(load);
                }
            }


        }

        #endregion

        /// <summary>
        /// The worker loop. It keeps running while the flag is set, and after the flag is cleared
        /// it keeps running until the queue is empty, so an exit request never drops queued items.
        /// Each item is handled inside its own try block: an exception from one item is logged and
        /// shown, and then the loop moves on to the next item instead of ending the worker.
        /// </summary>
        private void WriteBackData()
        {
            var totalCount = 0;

            
            while (_contineWriteBack || _WriteBackItems.Count > 0)
            {

                try
                {
                    // Counting first lets an empty queue fall through to the sleep branch instead
                    // of spinning on TryDequeue.
                    if (_WriteBackItems.Count > 0)
                    {

                        Object t = null;
                        // TryDequeue returns false if the queue emptied between the Count check
                        // and this call. The iteration then simply loops again.
                        if(_WriteBackItems.TryDequeue(out t))
                        {
                            
                            // The type tests run in this order, and the first one that matches
                            // decides the handler. Each handler runs to completion before the next
                            // item is taken, so queued work is applied one item at a time.
                            if (t is ConfirmShipmentPayload)
                            {
                                ConfirmShipmentWriteback((ConfirmShipmentPayload)t);
                            }
                            else if (t is AfterShipmentEventPayload)
                            {
                                AfterShipmentEventPayload after = (AfterShipmentEventPayload)t;
                                // A payload whose Returns section exists and is enabled is stored
                                // as a return. All others go to ShipmentWriteback, which itself
                                // sends LTL shipments on to LTLShipmentWriteback.
                                if (after.Shipment.Returns != null && after.Shipment.Returns.IsEnabled)
                                    ReturnWriteback(after);
                                else
                                    ShipmentWriteback(after);
                            }
                            else if (t is DeletetShipmentArgs)
                            {
                                ShipmentDelete((DeletetShipmentArgs)t);
                            }
                            else if (t is AfterIPDConfirmPayload)
                            {
                                WritebackIPD((AfterIPDConfirmPayload)t);
                            }
                            else if (t is DeleteIPDPayload)
                            {
                                DeleteIPD((DeleteIPDPayload)t);
                            }
                            else if (t is SaveBatchShipmentPayload)
                            {
                                SaveBatchShipmentPayload p = (SaveBatchShipmentPayload)t;
                                WriteBackBatchError(p);
                            }
                            else
                            {
                                // Items of any other type are not written. They are only logged,
                                // at High priority as Error with id 500, and then discarded.
                                string s = "Cannot log item: " + t.GetType()?.ToString() + " because write back is not supported.  HandleShipmentWriteBack.cs";
                                LogItem(s, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error, 500);
                            }   
                        }

                    }
                    else
                    {

                        // Polls every 100 ms while the queue is empty. A newly queued item waits
                        // up to about that long, and once the flag is cleared with an empty queue
                        // the loop ends at its next condition check.
                        Thread.Sleep(100);
                    }
                }
                catch (Exception e)
                {
                    var msg = "";
                    // Builds the whole inner-exception chain for the error dialog, while the log
                    // entry below carries only the outermost message.
                    GetException(e, ref msg);

                    var s = "Shipment writeback failure:" + e.Message.ToString();
                    LogItem(s, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error, 500);
                    // The message is published on the worker thread, so whoever subscribes to
                    // DisplayErrorEvent receives it on that thread unless their subscription says
                    // otherwise.
                    _eventaggregator.GetEvent<DisplayErrorEvent>().Publish(new DisplayErrorPayload()
                    {
                        DisplayDetail = true,
                        ErrorTitle = "Shipment Write Back Failure",
                        Message = "Shipment writeback failure \n" +msg,
                        Method = "HandleShipmentWriteback.WriteBackData",
                        ModuleName = "Shipping SQL Data Provider"
                    });
                }

            }
            ++totalCount;
        }
        /// <summary>
        /// Appends the message of each exception in the chain, outermost first, one per line, by
        /// calling itself on each InnerException. For example, an outer "Update failed" wrapping
        /// "Timeout" turns an empty m into "Update failed\nTimeout\n". A null exception leaves m
        /// unchanged.
        /// </summary>
        private void GetException(Exception e, ref String m)
        {
            if (e != null)
            {
                m += e.Message + "\n";
                if (e.InnerException != null)
                    GetException(e.InnerException, ref m);
            }
        }
        #region local logging methods..
        /// <summary>
        /// Asks the logger on every call, so turning logging on or off in the logger takes effect
        /// immediately.
        /// </summary>
        private Boolean loggingEnabled
        {
            get { return _logger == null ? false : _logger.LoggingEnabled(); }
        }

        /// <summary>
        /// Defaults to Medium priority, Information and id 1. Every entry is written under the
        /// source name "Shipping SQL Data Provider", and nothing is written while logging is
        /// disabled.
        /// </summary>
        private void LogItem(string message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority p = PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Medium, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType e = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information, Int32 id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "Shipping SQL Data Provider", p, id, e);
            }
        }
        #endregion
        #region Queue Methods..
        /// <summary>
        /// Adds the shipment confirm data to the queue.
        /// </summary>
        /// <param name="writeback"></param>
        private void QueueConfirmShipmentWriteback(ConfirmShipmentPayload writeback)
        {
            // This handler checks that the queue exists rather than checking the payload, so a
            // null payload would still be queued.
            if (_WriteBackItems != null)
            {
                _WriteBackItems.Enqueue(writeback);
            }
        }

        /// <summary>
        /// Subscribed to AfterIPDConfirmEvent. Non-null replies are queued for WritebackIPD.
        /// </summary>
        private void QueueConfirmIPDWriteback(AfterIPDConfirmPayload reply)
        {
            if(reply != null)
            {
                _WriteBackItems.Enqueue(reply);
            }
        }

        /// <summary>
        /// Adds the shipment reply data to the queue.
        /// </summary>
        /// <param name="writebackData"></param>
        private void QueueShipmentWriteback(AfterShipmentEventPayload writebackData)
        {
            // Subscribed to AfterShipmentEventEvent. The worker decides later whether the payload
            // is written as a return, an LTL shipment or a regular shipment.
            if (writebackData != null)
            {
                _WriteBackItems.Enqueue(writebackData);
            }
        }

        /// <summary>
        /// Adds the shipment delete data to the queue.
        /// </summary>
        /// <param name="args"></param>
        private void QueueShipmentDelete(DeletetShipmentArgs args)
        {
            // Subscribed to DeleteShipmentFromDatabaseEvent. Like the confirm handler, it checks
            // the queue rather than the arguments.
            if (_WriteBackItems != null)
            {
                _WriteBackItems.Enqueue(args);
            }
        }
        #endregion
        #region Private Implementation..

        #region Local Functions

        #region Confirm shipment..
        /// <summary>
        /// Marks a shipment Confirmed and removes its open-shipment entry, choosing the key by
        /// confirmation type. Door confirmations are keyed by OpenShipID and all others by
        /// TrackingNumber. This method has no try block of its own: a provider exception goes up to
        /// WriteBackData, which shows it as a "Shipment Write Back Failure".
        /// </summary>
        private void ConfirmShipmentWriteback(ConfirmShipmentPayload writeback)
        {
            String message = "";
            IShipmentProvider shipmentProvider = _container.Resolve<IShipmentProvider>();
            IOpenShippingProvider openShipProvider = _container.Resolve<IOpenShippingProvider>();

            if (shipmentProvider == null)
                message = "The shipping database provider is missing from the framework.  Please verify that database provider is installed on the system.";
            else if (openShipProvider == null)
                message = "The open shipping database provider is missing from the framework.  Please verify that database provider is installed on the system.";
            else
            {
                // CODTrackingNumber is passed as the last argument to whichever status update runs
                // below.
                String openShipmentID = writeback.CODTrackingNumber;
                // Both results start as successes, so only a failure actually returned by a
                // provider adds text to the message.
                DatabaseStatus opDbStatus = new DatabaseStatus(true, "", "", "");
                DatabaseStatus shipResult = new DatabaseStatus(true, "", "", "");
                if (writeback.ConfirmType == ShipmentConfirmationType.Door)
                {
                    opDbStatus = openShipProvider.DeleteOpenShipment(writeback.OpenShipID);
                    // Here the shipment is found by OpenShipID, and the null argument is passed
                    // straight through to UpdateShipmentStatus.
                    shipResult = shipmentProvider.UpdateShipmentStatus(writeback.OpenShipID, ShipmentStatus.Confirmed, null, openShipmentID);
                }
                else
                {
                    opDbStatus = openShipProvider.Delete(writeback.TrackingNumber);
                    shipResult = shipmentProvider.Update(writeback.TrackingNumber, ShipmentStatus.Confirmed, openShipmentID);
                }

                // Confirmed-in-database is published only when the shipment update succeeds,
                // whatever the open-shipment result. For example, a successful update with a
                // failed open-shipment delete still publishes the event and then shows "Open
                // Shipment Database: ..." as an error.
                if (!shipResult.Status)
                {
                    message += "\n" + shipResult.Message;
                }
                else
                {
                    _eventaggregator.GetEvent<ShipmentConfirmedInDatabaseEvent>().Publish(writeback.TrackingNumber);
                }

                if (!opDbStatus.Status)
                {
                    message += "\nOpen Shipment Database: " + opDbStatus.Message;
                }


                if (message != "")
                {
                    DisplayErrorPayload load = new DisplayErrorPayload()
                    {
                        ErrorTitle = "Database Error",
                        DisplayDetail = true,
                        Message = message,
                        Method = "ShipmentConfirm",
                        ModuleName = "PriraVik.Shiping.Data.SQLProvider"
                    };
                    _eventaggregator.GetEvent<DisplayErrorEvent>().Publish(load);
                }

            }
        }

        #endregion
        #region Return Writeback
        /// <summary>
        /// Writes one database row per package in the reply, using the Returns section: the
        /// sender's address, the returns recipient's account and ID, and the returns payment. Each
        /// package has its own try block, so a failure on one package is added to the message while
        /// the rest are still written. All collected text is shown at the end in a single dialog.
        /// </summary>
        public void ReturnWriteback(AfterShipmentEventPayload writebackData)
        {
            String message = "";
            IShipmentProvider shipmentProvider = _container.Resolve<IShipmentProvider>();
            IOpenShippingProvider openShipProvider = _container.Resolve<IOpenShippingProvider>();

            // If either provider is missing, no package is processed, and the dialog below reports
            // only which provider was missing.
            if (shipmentProvider == null)
                message = "The shipping database provider is missing from the framework.  Please verify that database provider is installed on the system.";
            else if (openShipProvider == null)
                message = "The open shipping database provider is missing from the framework.  Please verify that database provider is installed on the system.";
            else
            {
                // The current user is resolved once and supplies the user id, user name and, when
                // there is one, the parent group for every package row.
                IUser user = _container.Resolve<IUser>();
                foreach (PackageReply package in writebackData.Reply.Packages)
                {
                    try
                    {

                        ShipmentWriteBackInformation insertInfo = new ShipmentWriteBackInformation();

                        insertInfo.AccountNumber = writebackData.Shipment.Returns.Recipient.AccountNumber;

                        // When several label kinds are enabled, the first match wins in this
                        // order: PrintedLabel, then EmailLabels, then ReturnTags. For example,
                        // with both PrintedLabel and EmailLabels on, the flag is
                        // ReturnPrintedLabel. With none enabled, ShipmentTypeFlag keeps the value
                        // the new object started with.
                        if (writebackData.Shipment.Returns.PrintedLabel.IsEnabled)
                        {
                            insertInfo.ShipmentTypeFlag = ShipmentWriteBackType.ReturnPrintedLabel;
                        }
                        else if (writebackData.Shipment.Returns.EmailLabels.IsEnabled)
                        {
                            insertInfo.ShipmentTypeFlag = ShipmentWriteBackType.EmailLabel;
                        }
                        else if (writebackData.Shipment.Returns.ReturnTags.IsEnabled)
                        {
                            insertInfo.ShipmentTypeFlag = ShipmentWriteBackType.CallTag;
                            // Only call tags copy the location, confirmation number and dispatch
                            // time from the package's ReturnTag, so ReturnTag must be present for
                            // those packages.
                            insertInfo.OriginLocationID = package.ReturnTag.LocationID;
                            insertInfo.ConfirmationNumber = package.ReturnTag.ConfirmationNumber;
                            insertInfo.DispatchDate = package.ReturnTag.DispatchTime;
                        }

                        insertInfo.PaymentType = writebackData.Shipment.Returns.PaymentType.PaymentType;
                        insertInfo.PaymentAccount = writebackData.Shipment.Returns.PaymentType.AccountNumber;
                        insertInfo.Address1 = writebackData.Shipment.Returns.Sender.Address1;
                        insertInfo.City = writebackData.Shipment.Returns.Sender.City;
                        insertInfo.Company = writebackData.Shipment.Returns.Sender.CompanyName;
                        insertInfo.SenderID = writebackData.Shipment.Returns.Recipient.ID;
                        insertInfo.Contact = writebackData.Shipment.Returns.Sender.ContactName;
                        insertInfo.Country = writebackData.Shipment.Returns.Sender.Country;
                        insertInfo.Zip = writebackData.Shipment.Returns.Sender.Zip;
                        insertInfo.State = writebackData.Shipment.Returns.Sender.State;
                        insertInfo.CustomerReference = package.References.CustomerReference;
                        insertInfo.PONumber = package.References.PONumber;
                        insertInfo.InvoiceNumber = package.References.InvoiceNumber;
                        insertInfo.RMA = package.References.RMA;
                        // For returns, null reference fields are stored as empty strings.
                        if (insertInfo.CustomerReference == null)
                            insertInfo.CustomerReference = "";
                        if (insertInfo.PONumber == null)
                            insertInfo.PONumber = "";
                        if (insertInfo.InvoiceNumber == null)
                            insertInfo.InvoiceNumber = "";
                        if (insertInfo.RMA == null)
                            insertInfo.RMA = "";
                        // A Ground return with the SmartPost returns service type is stored as
                        // ReturnSmartPost, and every other combination keeps the returns service
                        // type. Returns.SmartPost must be non-null here, or the package's catch
                        // block reports the exception.
                        if (writebackData.Shipment.Returns.ServiceType == ServiceType.Ground && writebackData.Shipment.Returns.SmartPost.ServiceType == SmartPostServiceTypes.SmartPostReturns)
                        {
                            insertInfo.ServiceType = ServiceType.ReturnSmartPost;
                        }
                        else
                        {
                            insertInfo.ServiceType = writebackData.Shipment.Returns.ServiceType;
                        }
                        insertInfo.MeterNumber = writebackData.Reply.MeterNumber;
                        // Return rows are never stored as master IPD shipments.
                        insertInfo.MasterIPDShipment = false;

                        // GroupID is set only when the user has a parent group; otherwise it keeps
                        // the object's initial value, and that value is also what gets passed to
                        // Insert.
                        if (user.ParentGroup != null)
                            insertInfo.GroupID = user.ParentGroup.GroupId;
                        insertInfo.UserID = user.UserId;
                        insertInfo.User = user.UserName;
                        insertInfo.MasterTrackingNumber = writebackData.Reply.MasterTrackingNumber.Number;
                        insertInfo.MeterNumber = writebackData.Reply.MeterNumber;
                        insertInfo.NetCharge = Convert.ToDouble(package.Charges.NetCharge.NetCharge);
                        insertInfo.OpenShipmentID = writebackData.Reply.ShipmentID;
                        insertInfo.ProcessTime = DateTime.Now;
                        insertInfo.ShipDate = writebackData.Reply.ShipDate;
                        // A reply ship date more than one calendar month before now is replaced
                        // with the shipment's own ship date. For example, a reply date 40 days old
                        // is replaced, while one 10 days old is kept.
                        if (insertInfo.ShipDate < DateTime.Now.AddMonths(-1))
                        {
                            //We need this incase date is set improperly, back one month.
                            insertInfo.ShipDate = writebackData.Shipment.ShipDate;
                        }
                        insertInfo.TransactionPlatform = writebackData.Reply.TransactionPlatform;
                        // Changes the reply object itself, not just this row. Once the first
                        // package promotes Pending to Confirmed, every later package reads
                        // Confirmed as well.
                        if (writebackData.Reply.Status == ShipmentStatus.Pending)
                        {
                            writebackData.Reply.Status = ShipmentStatus.Confirmed;
                        }
                        insertInfo.Status = writebackData.Reply.Status;
                        DatabaseStatus status;
                        try
                        {
                            // Special-service flags are built in their own try block. An exception
                            // while reading nested options leaves SpecialServices unset on the
                            // row, but the row is still inserted.
                            SpecialServicesWritebackFlag flags = new SpecialServicesWritebackFlag();
                            if (writebackData.Shipment.Returns.SpecialServices != null)
                            {
                                // Returns are stored as not international, and the document,
                                // priority and IPD related flags are forced to false, whatever the
                                // shipment's own settings are.
                                flags.International = false;
                                flags.Alcohol = writebackData.Shipment.Returns.SpecialServices.Alcohol.IsEnabled;
                                flags.EmailAlerts = writebackData.Shipment.Returns.SpecialServices.EmailAlerts.IsEnabled;
                                flags.HoldAtLocation = writebackData.Shipment.Returns.SpecialServices.HoldAtLocation.IsEnabled;

                                // Each of these label flags is set to true only when the matching
                                // return option is enabled; otherwise it keeps the value the new
                                // flags object started with.
                                if (writebackData.Shipment.Returns.EmailLabels.IsEnabled)
                                    flags.EmailLabels = true;
                                if (writebackData.Shipment.Returns.PrintedLabel.IsEnabled)
                                    flags.PrintReturn = true;
                                if (writebackData.Shipment.Returns.ReturnTags.IsEnabled)
                                    flags.CallTags = true;

                                flags.PrintCertificateOfOrigin = false;
                                flags.PrintCommercialInvoice = false;
                                flags.PrintNaftaCOO = false;
                                flags.PrintProformaInvoice = false;
                                flags.PrintShipmentDetail = false;

                                flags.PriorityAlert = false;
                                flags.ImporterOfRecord = false;
                                flags.IPD = false;
                                flags.HandlingCharges = false;
                                flags.HazardousMaterials = false;
                                flags.BlockInsightVisibility = false;
                                flags.BrokerSelect = false;
                                flags.COD = false;
                                flags.DangerousGoods = DangerousGoodsType.NONE;
                                flags.DeliveryInstructions = false;
                                flags.DeliveryOnInvoiceAcceptance = false;
                                flags.ElectronicTradeDocuments = false;
                                flags.HomeDeliveryType = HomeDeliveryType.None;
                                flags.PreassignedTrackingNumber = false;

                                // Options of the first package only are merged in. Most of them
                                // can only turn a flag on, but DeclaredValue and
                                // SmartpostNonMachinable are assigned outright.
                                if (writebackData.Shipment.Returns.Packages.Count > 0 & writebackData.Shipment.Returns.Packages[0].SpecialServices != null)
                                {
                                    // DeclaredValue counts as set only for a strictly positive
                                    // amount. A value of zero leaves the flag false.
                                    flags.DeclaredValue = writebackData.Shipment.Returns.Packages[0].SpecialServices.DeclaredValue.Amount > 0;
                                    if (writebackData.Shipment.Returns.Packages[0].SpecialServices.SignatureOptions.IsEnabled)
                                        flags.SignatureType = writebackData.Shipment.Returns.Packages[0].SpecialServices.SignatureOptions.SignatureType;
                                    flags.SmartpostNonMachinable = writebackData.Shipment.Returns.Packages[0].SpecialServices.NonMachineable.IsEnabled;
                                    // Dry ice is flagged only when the option is enabled and a
                                    // weight above zero is given.
                                    if (writebackData.Shipment.Returns.Packages[0].SpecialServices.DryIce.IsEnabled && writebackData.Shipment.Returns.Packages[0].SpecialServices.DryIce.Weight > 0)
                                        flags.DryIce = true;
                                    if (writebackData.Shipment.Returns.Packages[0].SpecialServices.LithiumBattery.IsEnabled)
                                        flags.LithiumBattery = true;
                                    if (writebackData.Shipment.Returns.Packages[0].SpecialServices.NonStandardPackage.IsEnabled)
                                        flags.NonStandardPackage = true;
                                    if (writebackData.Shipment.Returns.Packages[0].SpecialServices.NonMachineable.IsEnabled)
                                        flags.SmartpostNonMachinable = true;
                                    if (writebackData.Shipment.Returns.Packages[0].SpecialServices.ORMD.IsEnabled)
                                        flags.ORMD = true;
                                    if (writebackData.Shipment.Returns.Packages[0].SpecialServices.SQE.IsEnabled)
                                        flags.SQE = true;

                                }
                            }
                            insertInfo.SpecialServices = flags;
                        }
                        catch (Exception)
                        {
                            //if special services is null, do not flag.
                        }
                        // Each package row gets its own tracking number, while the master tracking
                        // number and OpenShipmentID above are shared by all rows from the same
                        // reply.
                        insertInfo.TrackingNumber = package.TrackingNumber.Number;
                        insertInfo.TransactionPlatform = writebackData.Reply.TransactionPlatform;
                        // The row is inserted under the user id and group id taken from the
                        // resolved user. On success, the package's tracking number is published as
                        // AfterShipmentWriteBackCompleteEvent, once per package.
                        status = shipmentProvider.Insert(insertInfo, insertInfo.UserID, insertInfo.GroupID);

                        if (!status.Status)
                        {
                            message += "\n" + status.Message;
                        }
                        else
                        {
                            _eventaggregator.GetEvent<AfterShipmentWriteBackCompleteEvent>().Publish(insertInfo.TrackingNumber);
                        }

                        // A row stored as Pending is also added to the open-shipment table, keyed
                        // by the package tracking number and the reply's ShipmentID. If that
                        // second insert fails, the message grows but the shipment row is not
                        // undone.
                        if (insertInfo.Status == ShipmentStatus.Pending)
                        {
                            DatabaseStatus opDbStatus = openShipProvider.Insert(package.TrackingNumber.Number, insertInfo.OpenShipmentID, writebackData.Shipment);
                            if (!opDbStatus.Status)
                            {
                                message += "\n" + opDbStatus.Message;
                            }

                        }
                    }
                    catch (Exception e)
                    {
                        // A package-level failure records the exception message, the inner message
                        // and the stack trace, and then the loop continues with the next package.
                        message += "\nDatabase Insert Error: " + e.Message.ToString();
                        if (e.InnerException != null) message += e.InnerException.Message + "\n";
                        message += e.StackTrace + "\n";
                    }
                }
            }

            // Failures from all packages are reported together in one dialog labelled
            // "ShipmentWriteback".
            if (message != "")
            {
                DisplayErrorPayload load = new DisplayErrorPayload()
                {
                    ErrorTitle = "Database Error",
                    DisplayDetail = true,
                    Message = message,
                    Method = "ShipmentWriteback",
                    ModuleName = "PriraVik.Shiping.Data.SQLProvider"
                };
                _eventaggregator.GetEvent<DisplayErrorEvent>().Publish(load);
            }
        }
        #endregion
        #region Shipment Writebacks

        /// <summary>
        /// Adds the shipment data to the database.
        /// </summary>
        /// <param name="writebackData"></param>
        public void ShipmentWriteback(AfterShipmentEventPayload writebackData)
        {
            if (writebackData.Shipment.LTL.IsEnabled)
            {
                LTLShipmentWriteback(writebackData);
            }
            else
            {
                String message = "";
                IShipmentProvider shipmentProvider = _container.Resolve<IShipmentProvider>();
                IOpenShippingProvider openShipProvider = _container.Resolve<IOpenShippingProvider>();

                if (shipmentProvider == null)
                    message = "The shipping database provider is missing from the framework.  Please verify that database provider is installed on the system.";
                else if (openShipProvider == null)
                    message = "The open shipping database provider is missing from the framework.  Please verify that database provider is installed on the system.";
                else
                {
                    IUser user = _container.Resolve<IUser>();
                    foreach (PackageReply package in writebackData.Reply.Packages)
                    {
                        try
                        {

                            ShipmentWriteBackInformation insertInfo = new ShipmentWriteBackInformation();

                            // Sender is read here without a null check, so the shipment must have
                            // a Sender.
                            insertInfo.AccountNumber = writebackData.Shipment.Sender.AccountNumber;
                            insertInfo.PaymentType = writebackData.Shipment.Payment.PaymentType;
                            insertInfo.PaymentAccount = writebackData.Shipment.Payment.AccountNumber;
                            insertInfo.ID = writebackData.Shipment.IntegrationID;
                            insertInfo.Address1 = writebackData.Shipment.Recipient.Address1;
                            insertInfo.City = writebackData.Shipment.Recipient.City;
                            insertInfo.Company = writebackData.Shipment.Recipient.CompanyName;
                            // Regular shipments store an empty ConfirmationNumber and
                            // OriginLocationID; only return call tags fill these.
                            insertInfo.ConfirmationNumber = "";
                            insertInfo.Contact = writebackData.Shipment.Recipient.ContactName;
                            insertInfo.Country = writebackData.Shipment.Recipient.Country;
                            insertInfo.Zip = writebackData.Shipment.Recipient.Zip;
                            insertInfo.State = writebackData.Shipment.Recipient.State;
                            if (writebackData.Shipment.Sender != null)
                                insertInfo.SenderID = writebackData.Shipment.Sender.ID;
                            insertInfo.CustomerReference = package.References.CustomerReference;
                            insertInfo.PONumber = package.References.PONumber;
                            insertInfo.InvoiceNumber = package.References.InvoiceNumber;
                            insertInfo.RMA = package.References.RMA;
                            // The service type comes from the reply rather than from the shipment
                            // request.
                            insertInfo.ServiceType = writebackData.Reply.Service;
                            insertInfo.MeterNumber = writebackData.Reply.MeterNumber;
                            // MasterIPDShipment is taken from the reply, while the IPD
                            // special-service flag below comes from the requested service type.
                            insertInfo.MasterIPDShipment = writebackData.Reply.MasterIPDShipment;
                            if (user.ParentGroup != null)
                                insertInfo.GroupID = user.ParentGroup.GroupId;
                            insertInfo.UserID = user.UserId;
                            insertInfo.User = user.UserName;
                            // The COD return tracking number is copied only when the whole COD →
                            // ReturnTrackingNumber → Number chain is non-null; otherwise
                            // CODTrackingNumber stays unset.
                            if (writebackData.Reply.COD != null && writebackData.Reply.COD.ReturnTrackingNumber != null && writebackData.Reply.COD.ReturnTrackingNumber.Number != null)
                                insertInfo.CODTrackingNumber = writebackData.Reply.COD.ReturnTrackingNumber.Number;
                            insertInfo.SenderID = writebackData.Shipment.Sender.ID;
                            insertInfo.MasterTrackingNumber = writebackData.Reply.MasterTrackingNumber.Number;
                            insertInfo.MeterNumber = writebackData.Reply.MeterNumber;
                            insertInfo.NetCharge = Convert.ToDouble(package.Charges.NetCharge.NetCharge);
                            insertInfo.OpenShipmentID = writebackData.Reply.ShipmentID;
                            insertInfo.OriginLocationID = "";
                            insertInfo.ProcessTime = DateTime.Now;
                            insertInfo.ShipDate = writebackData.Reply.ShipDate;
                            // Uses the same one-month rule as returns: a reply date older than one
                            // month before now falls back to the shipment's ship date.
                            if (insertInfo.ShipDate < DateTime.Now.AddMonths(-1))
                            {
                                insertInfo.ShipDate = writebackData.Shipment.ShipDate;
                            }
                            insertInfo.TransactionPlatform = writebackData.Reply.TransactionPlatform;
                            insertInfo.ShipmentTypeFlag = ShipmentWriteBackType.Shipment;
                            // The row-level signature type comes from the package reply.
                            // flags.SignatureType below is filled separately, from the first
                            // package's requested options.
                            insertInfo.SignatureType = package.SignatureType;
                            insertInfo.Status = writebackData.Reply.Status;
                            DatabaseStatus status;

                            try
                            {
                                SpecialServicesWritebackFlag flags = new SpecialServicesWritebackFlag();
                                if (writebackData.Shipment.SpecialService != null)
                                {
                                    // A shipment is international when the sender and recipient
                                    // countries differ. For example, "US" to "CA" gives true, and
                                    // "US" to "US" gives false.
                                    flags.International = (writebackData.Shipment.Sender.Country != writebackData.Shipment.Recipient.Country);
                                    flags.Alcohol = writebackData.Shipment.SpecialService.Alcohol.IsEnabled;
                                    flags.BlockInsightVisibility = writebackData.Shipment.SpecialService.BlockInsightVisibility.IsEnabled;
                                    flags.BrokerSelect = writebackData.Shipment.SpecialService.BrokerSelect.IsEnabled;
                                    flags.COD = writebackData.Shipment.SpecialService.COD.IsEnabled;
                                    // DangerousGoods and HomeDeliveryType are copied only when
                                    // their option is enabled; otherwise they keep their defaults.
                                    if (writebackData.Shipment.SpecialService.DangerousGoods.IsEnabled)
                                        flags.DangerousGoods = writebackData.Shipment.SpecialService.DangerousGoods.DGType;
                                    flags.DeliveryInstructions = writebackData.Shipment.SpecialService.DeliveryInstructions.IsEnabled;
                                    flags.DeliveryOnInvoiceAcceptance = writebackData.Shipment.SpecialService.DeliveryOnInvoiceAcceptance.IsEnabled;
                                    flags.DryIce = writebackData.Shipment.SpecialService.DryIce.IsEnabled && writebackData.Shipment.SpecialService.DryIce.Weight > 0;
                                    // Electronic trade documents are read only when both
                                    // International and ElectronicTradeDocuments exist.
                                    if(writebackData.Shipment.International != null && writebackData.Shipment.International.ElectronicTradeDocuments != null)
                                        flags.ElectronicTradeDocuments = writebackData.Shipment.International.ElectronicTradeDocuments.IsEnabled;
                                    flags.EmailAlerts = writebackData.Shipment.SpecialService.EmailAlerts.IsEnabled;
                                    flags.HandlingCharges = writebackData.Shipment.SpecialService.HandlingCharges.IsEnabled;
                                    flags.HazardousMaterials = writebackData.Shipment.SpecialService.HazardousMaterials.IsEnabled;
                                    flags.HoldAtLocation = writebackData.Shipment.SpecialService.HoldAtLocation.IsEnabled;
                                    if (writebackData.Shipment.SpecialService.HomeDeliveryOptions.IsEnabled)
                                        flags.HomeDeliveryType = writebackData.Shipment.SpecialService.HomeDeliveryOptions.DeliveryType;
                                    flags.ImporterOfRecord = writebackData.Shipment.SpecialService.ImporterOfRecord.IsEnabled;

                                    // The IPD flag is set only for the four service types listed;
                                    // any other service leaves it at its initial value.
                                    switch (writebackData.Shipment.Service)
                                    {
                                        case ServiceType.OneRateCrescentExpress:
                                        case ServiceType.OneRatePriraVikExpressEnvelope:
                                        case ServiceType.OneRatePriraVikExpressLegalEnvelope:
                                        case ServiceType.OneRatePriraVikExpressPaddedEnvelope:
                                            flags.IPD = true;
                                            break;

                                        default:
                                            break;
                                    }
                                    flags.LithiumBattery = writebackData.Shipment.SpecialService.LithiumBattery.IsEnabled;
                                    flags.NonStandardPackage = writebackData.Shipment.SpecialService.NonStandardPackage.IsEnabled;
                                    flags.ORMD = writebackData.Shipment.SpecialService.ORMD.IsEnabled;

                                    // The document-print flags are copied only when the
                                    // International section and its RequestedDocuments are both
                                    // present.
                                    if (writebackData.Shipment.International != null && writebackData.Shipment.International.RequestedDocuments != null)
                                    {
                                        flags.PrintCertificateOfOrigin = writebackData.Shipment.International.RequestedDocuments.CertificateOfOrigin;
                                        flags.PrintCommercialInvoice = writebackData.Shipment.International.RequestedDocuments.CommercialInvoice;
                                        flags.PrintNaftaCOO = writebackData.Shipment.International.RequestedDocuments.NAFTACOO;
                                        flags.PrintProformaInvoice = writebackData.Shipment.International.RequestedDocuments.ProformaInvoice;
                                        flags.PrintShipmentDetail = writebackData.Shipment.International.RequestedDocuments.ShipmentDetail;
                                    }
                                    flags.PrintReturn = false;
                                    flags.PriorityAlert = writebackData.Shipment.SpecialService.PriorityAlert.IsEnabled;

                                    flags.SaturdayDelivery = writebackData.Shipment.SpecialService.SaturdayDelivery.IsEnabled;
                                    flags.SQE = writebackData.Shipment.SpecialService.SQE.IsEnabled;
                                    // FIMS is read from the shipment itself, not from
                                    // SpecialService, so Shipment.FIMS must be non-null; otherwise
                                    // the catch block leaves all flags unset.
                                    flags.FIMS = writebackData.Shipment.FIMS.IsEnabled;
                                    flags.OneRate = writebackData.Shipment.SpecialService.OneRate.IsEnabled;

                                    // Merges in the options of the first package only. The flags
                                    // above come from the shipment level, and any package option
                                    // that is enabled turns the matching flag on as well.
                                    if (writebackData.Shipment.Packages.Count > 0 & writebackData.Shipment.Packages[0].SpecialServices != null)
                                    {
                                        flags.DeclaredValue = writebackData.Shipment.Packages[0].SpecialServices.DeclaredValue.Amount > 0;
                                        if (writebackData.Shipment.Packages[0].SpecialServices.SignatureOptions.IsEnabled)
                                            flags.SignatureType = writebackData.Shipment.Packages[0].SpecialServices.SignatureOptions.SignatureType;
                                        flags.SmartpostNonMachinable = writebackData.Shipment.Packages[0].SpecialServices.NonMachineable.IsEnabled;
                                        if ((writebackData.Shipment.Packages[0].SpecialServices.DryIce.IsEnabled && writebackData.Shipment.Packages[0].SpecialServices.DryIce.Weight > 0))
                                            flags.DryIce = true;
                                        if (writebackData.Shipment.Packages[0].SpecialServices.LithiumBattery.IsEnabled)
                                            flags.LithiumBattery = true;
                                        if (writebackData.Shipment.Packages[0].SpecialServices.NonStandardPackage.IsEnabled)
                                            flags.NonStandardPackage = true;
                                        if (writebackData.Shipment.Packages[0].SpecialServices.NonMachineable.IsEnabled)
                                            flags.SmartpostNonMachinable = true;
                                        if (writebackData.Shipment.Packages[0].SpecialServices.ORMD.IsEnabled)
                                            flags.ORMD = true;
                                        if (writebackData.Shipment.Packages[0].SpecialServices.SQE.IsEnabled)
                                            flags.SQE = true;
                                        if (writebackData.Shipment.Packages[0].SpecialServices.PreassignedTrackingNumber.IsEnabled)
                                            flags.PreassignedTrackingNumber = true;
                                    }

                                }
                                insertInfo.SpecialServices = flags;
                            }
                            catch (Exception)
                            {
                                //if special services is null, do not flag.
                            }


                            insertInfo.TrackingNumber = package.TrackingNumber.Number;

                            insertInfo.TransactionPlatform = writebackData.Reply.TransactionPlatform;
                            // Success publishes the package's tracking number. A failure's
                            // provider message is added to the dialog text, and processing moves
                            // on to the open-shipment step.
                            status = shipmentProvider.Insert(insertInfo, insertInfo.UserID, insertInfo.GroupID);

                            if (!status.Status)
                            {
                                message += "\n" + status.Message;
                            }
                            else
                            {
                                _eventaggregator.GetEvent<AfterShipmentWriteBackCompleteEvent>().Publish(insertInfo.TrackingNumber);
                            }

                            // Only Pending rows get an open-shipment entry, and it receives the
                            // full shipment object along with the package tracking number and the
                            // reply's ShipmentID.
                            if (insertInfo.Status == ShipmentStatus.Pending)
                            {
                                DatabaseStatus opDbStatus = openShipProvider.Insert(package.TrackingNumber.Number, insertInfo.OpenShipmentID, writebackData.Shipment);
                                if (!opDbStatus.Status)
                                {
                                    message += "\n" + opDbStatus.Message;
                                }

                            }
                        }
                        catch (Exception e)
                        {
                            message += "\nDatabase Insert Error: " + e.Message.ToString();
                            if (e.InnerException != null) message += e.InnerException.Message + "\n";
                            message += e.StackTrace + "\n";
                        }
                    }
                }

                if (message != "")
                {
                    DisplayErrorPayload load = new DisplayErrorPayload()
                    {
                        ErrorTitle = "Database Error",
                        DisplayDetail = true,
                        Message = message,
                        Method = "ShipmentWriteback",
                        ModuleName = "PriraVik.Shiping.Data.SQLProvider"
                    };
                    _eventaggregator.GetEvent<DisplayErrorEvent>().Publish(load);
                }
            }
        }

        /// <summary>
        /// Adds the shipment data to the database.
        /// </summary>
        /// <param name="writebackData"></param>
        public void LTLShipmentWriteback(AfterShipmentEventPayload writebackData)
        {
            String message = "";
            IShipmentProvider shipmentProvider = _container.Resolve<IShipmentProvider>();

            if (shipmentProvider == null)
                message = "The shipping database provider is missing from the framework.  Please verify that database provider is installed on the system.";
            else
            {
                IUser user = _container.Resolve<IUser>();
                try
                {
                    foreach (PackageReply package in writebackData.Reply.Packages)
                    {

                        ShipmentWriteBackInformation insertInfo = new ShipmentWriteBackInformation();

                        insertInfo.AccountNumber = writebackData.Shipment.Sender.AccountNumber;
                        insertInfo.PaymentType = writebackData.Shipment.Payment.PaymentType;
                        insertInfo.PaymentAccount = writebackData.Shipment.Payment.AccountNumber;
                        insertInfo.ID = writebackData.Shipment.IntegrationID;
                        insertInfo.Address1 = writebackData.Shipment.Recipient.Address1;
                        insertInfo.City = writebackData.Shipment.Recipient.City;
                        insertInfo.Company = writebackData.Shipment.Recipient.CompanyName;
                        insertInfo.ConfirmationNumber = "";
                        insertInfo.Contact = writebackData.Shipment.Recipient.ContactName;
                        insertInfo.Country = writebackData.Shipment.Recipient.Country;
                        insertInfo.Zip = writebackData.Shipment.Recipient.Zip;
                        insertInfo.State = writebackData.Shipment.Recipient.State;
                        if (writebackData.Shipment.Sender != null)
                            insertInfo.SenderID = writebackData.Shipment.Sender.ID;
                        // The PO number comes from the first LTL line item, and only when at least
                        // one line item exists.
                        if (writebackData.Shipment.LTL.LineItems.Count > 0)
                            insertInfo.PONumber = writebackData.Shipment.LTL.LineItems[0].PurchaseOrderNumber;
                        insertInfo.ServiceType = writebackData.Reply.Service;
                        insertInfo.MeterNumber = writebackData.Reply.MeterNumber;
                        if (user.ParentGroup != null)
                            insertInfo.GroupID = user.ParentGroup.GroupId;
                        insertInfo.UserID = user.UserId;
                        insertInfo.User = user.UserName;
                        if (writebackData.Reply.COD != null && writebackData.Reply.COD.ReturnTrackingNumber != null && writebackData.Reply.COD.ReturnTrackingNumber.Number != null)
                            insertInfo.CODTrackingNumber = writebackData.Reply.COD.ReturnTrackingNumber.Number;

                        insertInfo.MasterTrackingNumber = writebackData.Reply.MasterTrackingNumber.Number;
                        insertInfo.MeterNumber = writebackData.Reply.MeterNumber;
                        // The charge is the reply's total, so each package row gets the same
                        // amount. For example, a two-package reply with a net charge of 120 stores
                        // 120 on both rows.
                        insertInfo.NetCharge = Convert.ToDouble(writebackData.Reply.Charges.NetCharge.NetCharge);
                        insertInfo.OpenShipmentID = writebackData.Reply.ShipmentID;
                        insertInfo.OriginLocationID = "";
                        insertInfo.ProcessTime = DateTime.Now;
                        insertInfo.ShipDate = writebackData.Reply.ShipDate;
                        // A reply date more than one month old is replaced with the shipment's
                        // ship date, just as in the other writebacks.
                        if (insertInfo.ShipDate < DateTime.Now.AddMonths(-1))
                        {
                            //We need this only for LTL.
                            insertInfo.ShipDate = writebackData.Shipment.ShipDate;
                        }

                        insertInfo.ShipmentTypeFlag = ShipmentWriteBackType.Shipment;
                        insertInfo.Status = writebackData.Reply.Status;
                        DatabaseStatus status;

                        try
                        {
                            SpecialServicesWritebackFlag flags = new SpecialServicesWritebackFlag();
                            // The null check is on SpecialService, but the values are read from
                            // LTL.SpecialServices. Only COD, email alerts and hazmat are taken
                            // from there, together with the country comparison.
                            if (writebackData.Shipment.SpecialService != null)
                            {
                                flags.International = (writebackData.Shipment.Sender.Country != writebackData.Shipment.Recipient.Country);
                                flags.COD = writebackData.Shipment.LTL.SpecialServices.COD.IsEnabled;
                                flags.EmailAlerts = writebackData.Shipment.LTL.SpecialServices.EmailAlerts.IsEnabled;
                                flags.HazardousMaterials = writebackData.Shipment.LTL.SpecialServices.HazMat.IsEnabled;

                            }
                            insertInfo.SpecialServices = flags;
                        }
                        catch (Exception)
                        {
                            //if special services is null, do not flag.
                        }

                        // Every package gets the reply's first tracking number. If the reply has
                        // no tracking number list, TrackingNumber stays unset and the row is
                        // inserted anyway.
                        if (writebackData.Reply.TrackingNumber != null && writebackData.Reply.TrackingNumber[0] != null)
                            insertInfo.TrackingNumber = writebackData.Reply.TrackingNumber[0].Number;

                        insertInfo.TransactionPlatform = writebackData.Reply.TransactionPlatform;
                        // The outcome is handled as in the other writebacks: success publishes
                        // AfterShipmentWriteBackCompleteEvent, and failure adds the provider's
                        // message.
                        status = shipmentProvider.Insert(insertInfo, insertInfo.UserID, insertInfo.GroupID);

                        if (!status.Status)
                        {
                            message += "\n" + status.Message;
                        }
                        else
                        {
                            _eventaggregator.GetEvent<AfterShipmentWriteBackCompleteEvent>().Publish(insertInfo.TrackingNumber);
                        }



                    }

                }
                catch (Exception e)
                {
                    // An exception ends the whole loop, so packages after the failing one are not
                    // inserted. The error text has the same parts as in the other writebacks.
                    message += "\nDatabase Insert Error: " + e.Message.ToString();
                    if (e.InnerException != null) message += e.InnerException.Message + "\n";
                    message += e.StackTrace + "\n";
                }

                if (message != "")
                {
                    DisplayErrorPayload load = new DisplayErrorPayload()
                    {
                        ErrorTitle = "Database Error",
                        DisplayDetail = true,
                        Message = message,
                        Method = "LTLShipmentWriteback",
                        ModuleName = "PriraVik.Shiping.Data.SQLProvider"
                    };
                    _eventaggregator.GetEvent<DisplayErrorEvent>().Publish(load);
                }
            }
        }

        #endregion

        #region ShipmentDelete

        /// <summary>
        /// Used to delete a shipment from the database.
        /// </summary>
        /// <param name="args"></param>
        public void ShipmentDelete(DeletetShipmentArgs args)
        {
            String message = "";
            IShipmentProvider shipmentProvider = _container.Resolve<IShipmentProvider>();
            IOpenShippingProvider openShipProvider = _container.Resolve<IOpenShippingProvider>();

            if (shipmentProvider == null)
                message = "The shipping database provider is missing from the framework.  Please verify that database provider is installed on the system.";
            else if (openShipProvider == null)
                message = "The open shipping database provider is missing from the framework.  Please verify that database provider is installed on the system.";
            else
            {
                // Starts as a success. A DeleteMethod that matches none of the cases changes
                // nothing, and the completion event is still published.
                DatabaseStatus status = new DatabaseStatus(true, "", "", "");
                switch (args.DeleteMethod)
                    {
                        // In the first two cases the status update's result is the one checked,
                        // and the open-shipment delete that follows is not checked.
                        case DeleteType.IoRShip:
                            status = shipmentProvider.Update(args.TrackingNumber, ShipmentStatus.Deleted, "");
                            openShipProvider.Delete(args.TrackingNumber);
                            break;
                        case DeleteType.OpenShipOnRemovedShip:
                            status = shipmentProvider.UpdateShipmentStatus(args.OpenShipIndex, ShipmentStatus.Deleted, null, "");
                            openShipProvider.DeleteOpenShipment(args.OpenShipIndex);
                            break;
                        // In the last two cases the open-shipment delete is checked, and the
                        // status update that follows is not.
                        case DeleteType.TrackingNumber:
                            status = openShipProvider.Delete(args.TrackingNumber);
                            shipmentProvider.Update(args.TrackingNumber, ShipmentStatus.Deleted, "");
                            break;
                        case DeleteType.OpenShipment:
                            status = openShipProvider.DeleteOpenShipment(args.OpenShipIndex);
                            shipmentProvider.UpdateShipmentStatus(args.OpenShipIndex, ShipmentStatus.Deleted, null, "");
                            break;
                    }

                if (!status.Status)
                {
                    message += "\n" + status.Message;
                }
                else
                {
                    // The published payload is args.TrackingNumber even for the index-based cases,
                    // where the tracking number was not used to find the row.
                    _eventaggregator.GetEvent<DeleteShipmentFromDatabaseCompleted>().Publish(args.TrackingNumber);
                }

                if (!status.Status)
                {
                    message += "\nOpen Shipment Database: " + status.Message;
                }


                // Failure text is shown in a dialog labelled "ShipmentDelete". This happens after
                // both calls have run, so a failure does not stop the other call.
                if (message != "")
                {
                    DisplayErrorPayload load = new DisplayErrorPayload()
                    {
                        ErrorTitle = "Database Error",
                        DisplayDetail = true,
                        Message = message,
                        Method = "ShipmentDelete",
                        ModuleName = "PriraVik.Shiping.Data.SQLProvider"
                    };
                    _eventaggregator.GetEvent<DisplayErrorEvent>().Publish(load);
                }
            }
        }
        #endregion

        #endregion

        #endregion
    }
}
