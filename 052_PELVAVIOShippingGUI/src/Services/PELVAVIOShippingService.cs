/*
 * Validates shipments, lets the user choose which packages to print, ships them through the
 * resolved ship provider and saves each outcome through the shipping database provider.
 * ProcessShipmentItem handles one shipment and ProcessShipment handles a list, and both route into
 * the private ProcessShipment. That method runs an outbound pass and then an optional returns
 * pass. Group shipments are fanned out per receiver by ProcessGroup, and each receiver's copy
 * takes the same path. Services held in fields are resolved once in the constructor, while the
 * user, printers, dialog and print-selection window are resolved on each use. Status windows are
 * driven by Prism events, and integration before-events can cancel a group or a print before
 * anything ships.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Languages;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Services;
using IUser = PriraVik.Client.Infrastructure.Authentication.IUser;
using Resources = PriraVik.Languages.Resources.Resources;

using ITNTShippingProvider = PELVAVIO.Shipping.BusinessObjects.DataProviders.ITNTShippingProvider;
using Printer = PELVAVIO.Shipping.BusinessObjects.Printer;
using Shipment = PELVAVIO.Shipping.BusinessObjects.Shipment;
using Address = PELVAVIO.Shipping.BusinessObjects.Address;
using MessageType = PELVAVIO.Shipping.BusinessObjects.MessageType;
using Package = PELVAVIO.Shipping.BusinessObjects.Package;
using PaymentTypes = PELVAVIO.Shipping.BusinessObjects.Enums.PaymentTypes;
using ShipmentReply = PELVAVIO.Shipping.BusinessObjects.ShipmentReply;
using ShipmentStatus = PELVAVIO.Shipping.BusinessObjects.ShipmentStatus;
namespace PELVAVIO.Shipping.GUI.Services
{
    /// <summary>
    /// Implements ITNTShippingService on top of the container's registrations; it stores no
    /// per-shipment state, so each call works only with the ProcessingInformation and shipments it
    /// is handed.
    /// </summary>
    public class PELVAVIOShippingService : ITNTShippingService
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private IApplicationCommands _Commands;
        private ILogger _Logger;
        private IDispatcher _Dispatcher;
        private ITNTShipmentProcessLogging _ShippingProcessLogger;
        /// <summary>
        /// Fires the named before-events; a false return from FireBeforeEvent cancels the group or
        /// print that raised it.
        /// </summary>
        private IIntegrationHelper _LinkIntegration;
        private ITNTShipmentValidation _ShipmentValidation;
        /// <summary>
        /// Persists shipments through InsertAsync and UpdateAsync, which are awaited synchronously
        /// with GetAwaiter().GetResult() throughout.
        /// </summary>
        private ITNTShippingProvider _PELVAVIOShippingDatabaseProvider;
        /// <summary>
        /// Performs the actual shipping call; its ShipmentReply carries the updated shipment, reply
        /// messages and, for returns, a ReturnReply.
        /// </summary>
        private ITNTShip _ShippingProvider;
        private ITNTConfigurationItems _Configuration;

        /// <summary>
        /// All fields are filled by Resolve; with Unity, an interface that has no registration
        /// makes Resolve throw, so the service cannot be built without every one of these services.
        /// </summary>
        public PELVAVIOShippingService(IUnityContainer container)
        {
            Resolve(container);
        }
        private void Resolve(IUnityContainer container)
        {
            _Container = container;
            _EventAggregator = container.Resolve<IEventAggregator>();
            _Commands = container.Resolve<IApplicationCommands>();
            _ShippingProcessLogger = container.Resolve<ITNTShipmentProcessLogging>();
            _LinkIntegration = container.Resolve<IIntegrationHelper>();
            _Logger = container.Resolve<ILogger>();
            _Dispatcher = container.Resolve<IDispatcher>();
            _ShipmentValidation = container.Resolve<ITNTShipmentValidation>();
            _PELVAVIOShippingDatabaseProvider = container.Resolve<ITNTShippingProvider>();
            _ShippingProvider = container.Resolve<ITNTShip>();
            _Configuration = container.Resolve<ITNTConfigurationItems>();
        }
        /// <summary>
        /// Shows an invoice-value warning with Save and Cancel buttons and returns true only when
        /// the user picks Cancel. Any other answer returns false, and so does a dialog that throws,
        /// because resultStatus then keeps its initial Error value; in that case the exception
        /// message is logged at low priority.
        /// </summary>
        private bool ContinueInvoiceValueEdit()
        {
            Exception exc = null;
            bool result = true;
            DialogBoxStatus resultStatus = DialogBoxStatus.Error;
            try
            {
                DialogBoxService dialogService = _Container.Resolve<DialogBoxService>();
                DialogBox InfoText = new DialogBox()
                {
                    Title = Resources.InvoiceValueError,
                    Message = Resources.InvoiceValueNotEqual + Environment.NewLine + Resources.InvoiceValueNotEqual2
                };

                InfoText.Buttons = new DisplayedMessageButtons();
                InfoText.Buttons.Save = true;
                InfoText.Buttons.Cancel = true;
                resultStatus = dialogService.Show(InfoText);
            }
            catch (Exception ex)
            {
                exc = ex;
            }
            if (resultStatus == DialogBoxStatus.Cancel)
                result = true;
            else
                result = false;

            if (exc != null)
            {
                string method = MethodBase.GetCurrentMethod().Name;
                _Logger.Log(method + Environment.NewLine + exc.Message, "PELVAVIO Shipping", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Low, 0, TraceEventType.Information);
            }

            return result;
        }
        /// <summary>
        /// Runs the registered validator and copies its formatted messages onto the shipment's
        /// ValidationError. Callers treat the result as failed only when it holds at least one
        /// Error-type message.
        /// </summary>
        private ValidationResponse ValidateShipment(ProcessingInformation i)
        {
            var shipment = i.Shipment;
            ValidationResponse vr = new ValidationResponse();
                vr = _ShipmentValidation.Validate(i.Shipment);
            DatabaseMessage<string> databaseStatus = new DatabaseMessage<string>();
            databaseStatus.Status = true;
            if (!databaseStatus.Status)
            {
                string method = MethodBase.GetCurrentMethod().Name;
                _Logger.Log(method + Environment.NewLine + Resources.DatabaseError, "PELVAVIO Shipping", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Low, 0, TraceEventType.Information);

                vr.Messages.Add(new PELVAVIOMessage(databaseStatus.Message, MessageType.Error));
            }
            // The shipment's ValidationError is overwritten even when validation passes, so
            // messages from an earlier run do not linger on it.
            shipment.ValidationError = vr.FormattedMessages;
            return vr;
        }
        /// <summary>
        /// Every call throws, so ProcessShipmentItem with the Reprint process type ends in this
        /// exception rather than in a result.
        /// </summary>
        private ProcessingResults Reprint(ProcessingInformation i)
        {
            throw new Exception("Reprint not implemented");
        }
        /// <summary>
        /// Processes a batch in order and returns one result per shipment that passed validation.
        /// It adds one extra error result that collects every shipment that failed validation. For
        /// example, with 5 shipments of which 2 fail validation, the list holds 3 processing
        /// results plus 1 combined result. PrintAll is forced to true on the caller's object, so no
        /// print-selection window opens.
        /// </summary>
        public List<ProcessingResults> ProcessShipment(ProcessingInformation i, List<Shipment> shipments)
        {
            i.PrintAll = true;
            List<ProcessingResults> result = new List<ProcessingResults>();
            int shipCount = 0;
            List<string> invalidShipments = new List<string>();
            foreach (var shipment in shipments)
            {
                shipCount++;
                // Every tenth shipment (10, 20, …) triggers a full garbage collection between
                // shipments.
                if (shipCount % 10==0)
                {
                    GC.Collect();
                }
                string processMessage = Resources.ProcessingShipmentsFromHold + Environment.NewLine + Resources.Shipment + ": " + (shipCount + 1).ToString();

                ProcessingInformation processingInfoTemp = new ProcessingInformation();
                // processingInfoTemp refers to the same object as i, so this assignment also
                // changes i.Shipment; the clone taken below therefore copies the current shipment
                // too, and after the loop i.Shipment holds the last shipment.
                processingInfoTemp = i;
                processingInfoTemp.Shipment = shipment;

                var validation = ValidateShipment(processingInfoTemp);
                // Only Error-type messages reject a shipment; warnings let it continue to
                // shipping.
                if (validation != null && validation.Messages.Count(k => k.Type == MessageType.Error)>0)
                {
                    invalidShipments.Add(shipment.Receiver.CompanyName + ":" + Environment.NewLine +  validation.FormattedMessages);
                    continue;
                }

                // Each shipment is processed against its own copy of the settings, so status and
                // package changes made during processing stay off the shared object.
                ProcessingInformation iClone = i.CloneObject();
                iClone.Shipment = shipment;
                var printResults = ProcessPrintSelection(shipment, true);
                iClone.UniquePackageIDsToPrint= printResults.PackagesToPrint;

                ProcessingResults pr = new ProcessingResults();
                // An exception is turned into an error result whose Reply points at the failed
                // shipment, so one failure does not stop the rest of the batch.
                try
                {
                    pr = ProcessShipment(iClone);
                }
                catch (Exception ex)
                {
                    pr.Error = true;
                    pr.ErrorMesssage = ex.Message;
                    pr.Reply = new ShipmentReply();
                    pr.Reply.Error = true;
                    pr.Reply.Shipment = shipment;
                }
                result.Add(pr);

            }

            // The combined result's Reply has no Shipment set; its ErrorMesssage lists each
            // rejected receiver company followed by its validation messages.
            if (invalidShipments.Count > 0)
            {
                ProcessingResults invalidReply = new ProcessingResults();
                invalidReply.Error = true;
                invalidReply.ErrorMesssage = string.Join(Environment.NewLine, invalidShipments);
                invalidReply.Reply = new ShipmentReply();
                invalidReply.Reply.Error = true;
                result.Add(invalidReply);
            }

            return result;
        }
        /// <summary>
        /// Checks run in a fixed order: a null request or shipment returns an error result, Reprint
        /// is handed off, the invoice check may stop early, and validation failures return with
        /// ValidationFailed. Then consolidation, printer mapping and either group or single
        /// processing follow.
        /// </summary>
        public ProcessingResults ProcessShipmentItem(ProcessingInformation i)
        {
            ProcessingResults result = new ProcessingResults();

            if (i==null || i.Shipment ==null)
            {
                result.Error = true;
                result.ErrorMesssage = "Shipment Object NULL";
                return result;
            }
            var databaseId = i.Shipment.DatabaseID;

            if (i.ProcessType == ProcessingInformation.ProcessingMethod.Reprint)
            {
                return Reprint(i);
            }

            #region check for invoice
            // The invoice check applies only to customs-controlled commodity shipments whose
            // invoice amount differs from the total customs value; any answer other than Cancel
            // lets processing go on.
            if (i.Shipment.DocumentCommodityType == CommodityDocuments.Commodities &&
                i.Shipment.CustomsControlled &&
                i.Shipment.InvoiceValue.Amount != i.Shipment.TotalCustomsValue)
            {
                // When the user answers Cancel, processing stops here and an empty, non-error result
                // is returned.
                if (ContinueInvoiceValueEdit())
                {
                    return result;
                }
            }
            #endregion
            // A validation failure returns before printers are mapped or anything ships, with the
            // formatted messages as the error text.
            var validation = ValidateShipment(i);
            if (validation != null && validation.Messages.Count(k => k.Type == MessageType.Error)>0)
            {
                result.Error = true;
                result.ErrorMesssage = validation.FormattedMessages;
                result.ValidationFailed = true;
                return result;
            }
            Shipment s = i.Shipment;
            // When consolidating, the current shipment's packages are appended to
            // ShipmentToConsolidateTo and that target is processed instead; i.Shipment keeps its
            // own package list.
            if (i.ConsolidationShouldOccur)
            {
                Shipment returnShip = i.Shipment;
                s = i.ShipmentToConsolidateTo;


                foreach (var package in returnShip.Packages)
                {
                    s.Packages.Add(package);
                }
            }

            // Map printers
            MapPrintersClass.MapPrinters(ref s, Printers);

            // Documents are flagged as user-selected whenever PrintAll is false.
            s.Documents.UserSelectedPrintedDocuments = !i.PrintAll;

            // A group shipment always takes the print-all package selection, so no selection
            // window opens, and it gets the configured delay between receivers.
            if (s.GroupShipment != null && s.GroupShipment.Enabled)
            {
                ProcessingResults groupResult = new ProcessingResults();
                
                PrintResults prCheck = ProcessPrintSelection(s, true);
                List<string> packagesToPrintCheck = prCheck.PackagesToPrint;

                ProcessingInformation iGroup = new ProcessingInformation()
                {
                    GroupShipment = true,
                    GroupSortOptions = i.GroupSortOptions,
                    GroupProcessingDelay = GroupShipmentDelay,
                    ProcessType = i.ProcessType,
                    Shipment = s,
                   UniquePackageIDsToPrint= packagesToPrintCheck
                };
                groupResult = ProcessGroup(iGroup);
                return groupResult;
            }
            else
            {
                // For a single shipment, PrintAll decides whether packages are picked
                // automatically or through the selection window.
                PrintResults pr = ProcessPrintSelection(s, i.PrintAll);
                List<string> packagesToPrint = pr.PackagesToPrint;

                // Only these fields are carried over, so group settings and TimeOut keep their
                // defaults for a single shipment.
                ProcessingInformation iNormal = new ProcessingInformation()
                {
                    PrintAll = i.PrintAll,
                    ProcessType = i.ProcessType,
                    Shipment = s,
                    UniquePackageIDsToPrint = packagesToPrint
                };
                ProcessingResults proResult = ProcessShipment(iNormal);
            }
            return result;
        }

        /// <summary>
        /// Builds the list of package IDs to print. With printall, a consolidated shipment
        /// contributes only packages marked PrintAfterCreation, and any other shipment contributes
        /// all of its packages. For example, a consolidated shipment with 3 packages, one of them
        /// PrintAfterCreation, yields a list of one ID. Otherwise the user picks the packages in a
        /// window.
        /// </summary>
        private PrintResults ProcessPrintSelection(Shipment shipment, bool printall)
        {
            PrintResults result = new PrintResults();
            result.Shipment = shipment;

            if (printall)
            {
                if (shipment.Consolidated)
                {
                    var consolidatedPackages = new List<string>();
                    foreach (var package in shipment.Packages)
                    {
                        if (package.PrintStatus == PrintStatus.PrintAfterCreation)
                            consolidatedPackages.Add(package.UniqueID);
                    }
                    result.PackagesToPrint = consolidatedPackages;
                }
                else
                    result.PackagesToPrint= shipment.Packages.Select(k=>k.UniqueID).ToList();
            }
            else
            {
                // The status notification for this shipment is closed before the selection window
                // opens and reopened with the printing message afterwards; both events use the
                // shipment's UniqueID as the process ID.
                _EventAggregator.GetEvent<ShippingProviderStatusUpdate>().Publish(
                        new ShippingStatusUpdatePayload()
                        {
                            Message = "",
                            Title = "",
                            ProcessID = shipment.UniqueID,
                            NotificationArea = true,
                            UpdateStatus = ShippingStatusUpdatePayload.Status.Close
                        });

                //let the user choose what to print
                IPrintShipmentSelect printWindow = _Container.Resolve<IPrintShipmentSelect>();
                // The window's result replaces the one built above, and because the shipment is
                // passed by ref, the window may also replace the local shipment used for the
                // reopened notification.
                result = printWindow.PackagesToPrint(ref shipment, false);

                _EventAggregator.GetEvent<ShippingProviderStatusUpdate>().Publish(
                        new ShippingStatusUpdatePayload()
                        {
                            Message = Resources.PrintingShipment,
                            Title = Resources.PrintingShipment,
                            ProcessID = shipment.UniqueID,
                            NotificationArea = true,
                            UpdateStatus = ShippingStatusUpdatePayload.Status.Open
                        });
            }
            return result;
        }
        /// <summary>
        /// Finds the registered configuration item with this key and converts its stored value to a
        /// bool.
        /// </summary>
        private bool EnableACSDocument
        {
            get {

                var items= _Container.ResolveAll<ITNTConfigurationItem>();
                var item = items.FirstOrDefault(k => k.Key == "PELVAVIO_20200902_PrintACSDryIceDocumentsOption");

                return Convert.ToBoolean(_Configuration.GetValue(item.Key));
            }
        }
        /// <summary>
        /// The pause in milliseconds between the receivers of a group shipment: the setting
        /// registered as "GroupShippingDelay".
        /// </summary>
        private int GroupShipmentDelay
        {
            get { return _Configuration.GetValue<int>(_Container.Resolve<ITNTConfigurationItem>("GroupShippingDelay").Key); }
        }
        /// <summary>
        /// Ships one copy of the template shipment per receiver in ReceiverList and returns one
        /// result for the whole group. The result is an error when any receiver failed or was
        /// skipped, and it is marked canceled when the before-group integration event refuses. An
        /// empty or null receiver list throws before anything is sent.
        /// </summary>
        private ProcessingResults ProcessGroup(ProcessingInformation i)
        {
            ProcessingResults result = new ProcessingResults();
            List<Address> lstAddressBooks = i.Shipment.GroupShipment.ReceiverList;


            if (lstAddressBooks == null || lstAddressBooks.Count < 1)
                throw new Exception("shipment Receiver List is empty.");


            // The group ID is the current local time formatted as month, day, four-digit year,
            // 24-hour hours, minutes and seconds, so two groups started in the same second share
            // an ID.
            i.Shipment.GroupShipment.GroupID = DateTime.Now.ToString("MMddyyyyHHmmss");
            Dictionary<string, object> ret = new Dictionary<string, object>();
            ret.Add("Object", i.Shipment);
            //check if the integration allows to canceled
            bool itbool = _LinkIntegration.FireBeforeEvent(ret, "PELVAVIO_BEFORE_GROUP_SHIPMENT");
            // A canceled group returns at once with CanceledByLinkIntegration set and no receiver
            // shipped.
            if (!itbool)
            {
                Log("Group Shipment Cancel", Priority.High, TraceEventType.Information, 0);
                result.CanceledByLinkIntegration = true;
                return result;
            }

            // Sorting builds a new list, leaving the shipment's ReceiverList in its original
            // order; GroupShipSortType.None and any other value keep that order.
            switch (i.GroupSortOptions)
            {
                case GroupShipSortType.Company:
                    lstAddressBooks = lstAddressBooks.OrderBy(k => k.CompanyName).ToList();
                    break;
                case GroupShipSortType.City:
                    lstAddressBooks = lstAddressBooks.OrderBy(k => k.City).ToList();
                    break;
                case GroupShipSortType.PostalCode:
                    lstAddressBooks = lstAddressBooks.OrderBy(k => k.PostalCode).ToList();
                    break;
                case GroupShipSortType.Country:
                    lstAddressBooks = lstAddressBooks.OrderBy(k => k.Country).ToList();
                    break;
                default:
                    break;
            }

            // After one receiver times out, every later receiver is skipped and reported. For
            // example, a timeout on receiver 2 of 5 yields lines for addresses 3, 4 and 5.
            bool stopbyTimeOut = false;

            List<string> errorsMessage = new List<string>();
            for (int x = 0; x < lstAddressBooks.Count; x++)
            {
                if (stopbyTimeOut)
                {
                    errorsMessage.Add("Address " + (x + 1) + " not processed due to timeout.");
                    continue;
                }

                // The delay is taken between receivers, never before the first, and it blocks the
                // calling thread.
                if (x > 0 && i.GroupProcessingDelay > 0)
                    System.Threading.Thread.Sleep(i.GroupProcessingDelay);

                // Each receiver gets a fresh clone of the template and a new Address built from
                // its list entry, so per-receiver changes do not reach the template or the list.
                Shipment clonedShipment = i.Shipment.CloneObject();
                clonedShipment.Receiver = new Address(lstAddressBooks[x]);
                // With payment type Other, the account number is taken from that receiver's
                // address entry.
                if (clonedShipment.PaymentType.PaymentType == PaymentTypes.Other)
                {
                    clonedShipment.PaymentType.AccountNumber = lstAddressBooks[x].AccountNumber;
                }

                string processMessage = Resources.ProcessingGroupShipment + Environment.NewLine + Resources.ReceiverNumber + ": " + (x + 1).ToString();
                UpdateUIStatus(processMessage, clonedShipment.UniqueID);

                // Every receiver is shipped as a screen, print-all job with GENERAL_TIME_OUT and
                // the package IDs chosen for the template.
                ProcessingInformation iProcess = new ProcessingInformation()
                {
                    Shipment = clonedShipment,
                    GroupShipment = true,
                    PrintAll = true,
                    GroupSortOptions = GroupShipSortType.None,
                    ProcessType = ProcessingInformation.ProcessingMethod.Screen,
                    TimeOut = GENERAL_TIME_OUT,
                    UniquePackageIDsToPrint = i.UniquePackageIDsToPrint
                };

                ProcessingResults pr = ProcessShipment(iProcess);

                if (pr.CanceledBecauseOfTimeOut)
                {
                    stopbyTimeOut = true;
                }

                // Error lines are numbered from 1 to match the receiver's position in the sorted
                // list.
                if (pr.Error)
                    errorsMessage.Add("Item " + (x + 1) + " " + pr.ErrorMesssage);

            }
            if (errorsMessage.Count > 0)
            {
                result.Error = true;
                result.ErrorMesssage = string.Join(Environment.NewLine, errorsMessage);
            }
            else
            {
                result.Error = false;
                result.CanceledByLinkIntegration = false;
            }
            return result;
        }
        /// <summary>
        /// Maps printers and fires the before-print integration event. It then ships the outbound
        /// part unless the shipment is returns-only, and ships the returns part only when the
        /// outbound part reported no error. An outbound run canceled by integration does not set
        /// Error, so the returns part still runs after it.
        /// </summary>
        private ProcessingResults ProcessShipment(ProcessingInformation i)
        {

            ProcessingResults result = new ProcessingResults();

            Shipment shipment = i.Shipment;

            // Map printers
            Printer p = _Container.Resolve<PELVAVIO.Shipping.BusinessObjects.Services.IPrinters>().GetPrinter();
            MapPrintersClass.MapPrinters(ref shipment, p);

            // With PrintAll the event gets the shipment alone; otherwise it gets a dictionary
            // holding the shipment under "Object" and the chosen package IDs under
            // "PACKAGES_TO_PRINT".
            if (i.PrintAll)
            {
                bool itbool = _LinkIntegration.FireBeforeEvent(shipment, "PELVAVIO_BEFORE_PRINT_ALL");
                if (!itbool)
                {
                    Log($"before print all canceled by integration", Priority.High, TraceEventType.Information, 0);
                    result.CanceledByLinkIntegration = true;
                    return result;
                }
            }
            else
            {
                Dictionary<string, object> objs = new Dictionary<string, object>();
                objs.Add("Object", shipment);
                objs.Add("PACKAGES_TO_PRINT", i.UniquePackageIDsToPrint);
                bool itbool = _LinkIntegration.FireBeforeEvent(objs, "PELVAVIO_BEFORE_PRINT_SOME");
                if (!itbool)
                {
                    Log($"before print some canceled by integration", Priority.High, TraceEventType.Information, 0);
                    result.CanceledByLinkIntegration = true;
                    return result;
                }
            }

            //clone shipment for Return shipments
            Shipment returnsShipment = null;


            // The returns copy is taken before the outbound run. It reuses the outbound invoice
            // and consignment-note settings and keeps only a clone of the first package, so a
            // 3-package shipment returns as 1 package. Returns is then switched off on the
            // original, so the outbound run treats it as a plain shipment.
            if (shipment.Returns.Enabled)
            {
                returnsShipment = shipment.CloneObject();
                returnsShipment.Documents.ReturnCommercialInvoice = returnsShipment.Documents.OutboundCommericalInvoice;
                returnsShipment.Documents.ReturnConsignmentNote = returnsShipment.Documents.OutboundConsignmentNote;

                if (returnsShipment.Packages.Count > 0)
                {
                    Package packageTemp = returnsShipment.Packages[0].CloneObject(string.Empty);
                    returnsShipment.Packages.Clear();
                    returnsShipment.Packages.Add(packageTemp);
                }
                shipment.Returns.Enabled = false;
            }


            // A returns-only shipment skips the outbound run and goes straight to the returns
            // part.
            if (!shipment.Returns.ReturnsOnly)
            {
                var iNew = new ProcessingInformation()
                {
                    Shipment = shipment,
                    GroupShipment = i.GroupShipment,
                    ProcessType = i.ProcessType,
                    TimeOut = i.TimeOut,
                    UniquePackageIDsToPrint = i.UniquePackageIDsToPrint
                };
                ProcessingResults pr = ProcessOutboundShipment(iNew);

                if (pr.Error)
                {
                    result.Error = true;
                    result.AppendError(pr.ErrorMesssage);
                }
            }

            if (returnsShipment != null && !result.Error)
            {
                List<String> returnUniquePackageIDs = new List<string>();
                // The count checked is the outbound shipment's package count, while the ID added
                // is that of the returns copy's single package.
                if (shipment.Packages.Count > 0)
                    returnUniquePackageIDs.Add(returnsShipment.Packages[0].UniqueID);

                ProcessingInformation iReturn = new ProcessingInformation()
                {
                    Shipment = returnsShipment,
                    GroupShipment = i.GroupShipment,
                    ProcessType = i.ProcessType,
                    TimeOut = i.TimeOut,
                    UniquePackageIDsToPrint = returnUniquePackageIDs
                };
                ProcessingResults pr = ProcessReturnShipment(iReturn);

                if (pr.Error)
                {
                    result.Error = true;
                    result.AppendError(pr.ErrorMesssage);
                }

            }

            return result;

        }
        /// <summary>
        /// Ships the outbound part and records the outcome. A cancellation is flagged without
        /// Error. Other failures save an error record for group jobs or reset a batch-from-hold
        /// record to Created. On success the shipment's status is set from its print results and it
        /// is updated in place or inserted as a new record.
        /// </summary>
        private ProcessingResults ProcessOutboundShipment(ProcessingInformation i)
        {
            _EventAggregator.GetEvent<ShippingProviderStatusUpdate>().Publish(
                       new ShippingStatusUpdatePayload()
                       {
                           Message = Resources.PrintingShipment,
                           Title = Resources.PrintingShipment,
                           ProcessID = i.Shipment.UniqueID,
                           NotificationArea = true,
                           UpdateStatus = ShippingStatusUpdatePayload.Status.Update
                       });


            ProcessingResults result = new ProcessingResults();
            // The database ID is captured before shipping so the code can later tell whether the
            // reply's shipment still refers to the same record.
            int? iDatabaseID = i.Shipment.DatabaseID;
            ShipmentReply shippingReply = new ShipmentReply();
            DatabaseMessage<string> databaseStatus = new DatabaseMessage<string>();
            UpdateUIStatus(Resources.PrintingPackage, i.Shipment.UniqueID);
            LogPerformance("Start Ship Shipment - PrintApplyTrackingNumbers");
            shippingReply = _ShippingProvider.Ship(i.Shipment, i.UniquePackageIDsToPrint);
            result.Reply = shippingReply;
            LogPerformance("End Ship Shipment - PrintApplyTrackingNumbers");

             // From here on, a clone of the provider's reply shipment is what gets its status set
             // and saved.
             i.Shipment = shippingReply.Shipment.CloneObject();

            if (shippingReply.Error)
            {
                // A cancellation is recognised only by the reply text containing "canceled by
                // integration".
                if (shippingReply.FormattedReplyMessage().Contains("canceled by integration"))
                {
                    result.CanceledByLinkIntegration = true;
                    result.ErrorMesssage = shippingReply.FormattedReplyMessage();
                }
                else
                {
                    i.Shipment.ValidationError = shippingReply.FormattedReplyMessage();
                    if (i.GroupShipment)
                    {
                        i.Shipment.Status = ShipmentStatus.ERROR;
                        databaseStatus = _PELVAVIOShippingDatabaseProvider.InsertAsync(i.Shipment, UserID, GroupID, false).GetAwaiter().GetResult();
                    }
                    else if (i.ProcessType == ProcessingInformation.ProcessingMethod.BatchFromHold && iDatabaseID != null)
                    {
                        i.Shipment.Status = ShipmentStatus.Created;
                        // For batch-from-hold, a failed update of the existing record throws
                        // instead of being reported in the reply.
                        databaseStatus = _PELVAVIOShippingDatabaseProvider.UpdateAsync((int)iDatabaseID, i.Shipment).GetAwaiter().GetResult();
                        if (!databaseStatus.Status)
                            throw new Exception(databaseStatus.DetailedError);
                    }
                    // On a failed save, the record ID returned by the provider is copied to the
                    // shipment and a database error is added to the reply before its messages are
                    // formatted into the result.
                    if (!databaseStatus.Status)
                    {
                        i.Shipment.DatabaseID = databaseStatus.RecordID;
                        shippingReply.ReplyMessages.Add(new PELVAVIOMessage(Resources.DatabaseError, MessageType.Error));
                    }
                    result.Error = true;
                    result.ErrorMesssage = shippingReply.FormattedReplyMessage();
                }
            }
            else
            {
                // A successful ralrinia shipment keeps only its own receiver in the receiver list
                // and is marked Processed_ReturnsLabel.
                if(i.Shipment.GroupShipment != null && i.Shipment.GroupShipment.RalriNia != null && i.Shipment.GroupShipment.RalriNia.Enabled)
                {
                    //we are dealing with a medpack shipment
                    i.Shipment.Status = ShipmentStatus.Processed_ReturnsLabel;
                    i.Shipment.GroupShipment.ReceiverList.Clear();
                    i.Shipment.GroupShipment.ReceiverList.Add(i.Shipment.Receiver);
                }

                // Non-error reply messages from a successful ship are kept on the shipment's
                // ValidationError.
                if (shippingReply.ReplyMessages != null && shippingReply.ReplyMessages.Count > 0)
                {
                    i.Shipment.ValidationError = shippingReply.FormattedReplyMessage();
                }

                // Reprint jobs neither change the status nor save anything.
                if (i.ProcessType == ProcessingInformation.ProcessingMethod.Reprint)
                {

                }
                else
                {
                    // Status is set from package print results before saving; this overrides the
                    // ralrinia status set above.
                    SetShipmentProcessFlag(i.Shipment);

                    // The existing record is updated only when the reply shipment still carries
                    // the original database ID. Otherwise the shipment is inserted as a new TTR
                    // record with Returns switched off.
                    if (iDatabaseID != null && i.Shipment.DatabaseID == iDatabaseID)
                    {
                        databaseStatus = _PELVAVIOShippingDatabaseProvider.UpdateAsync((int)iDatabaseID, i.Shipment).GetAwaiter().GetResult();
                    }
                    else
                    {
                        i.Shipment.Returns.Enabled = false;

                        //allow shipment to print as an orphan known as TTR
                        i.Shipment.ShipmentType = ShimentType.TTR;

                        databaseStatus = _PELVAVIOShippingDatabaseProvider.InsertAsync(i.Shipment, UserID,GroupID, false).GetAwaiter().GetResult();
                    }

                    // The database error added here reaches the caller through result.Reply, which
                    // holds this same reply object; ErrorMesssage stays unset.
                    if (!databaseStatus.Status)
                    {
                        i.Shipment.DatabaseID = databaseStatus.RecordID;
                        shippingReply.ReplyMessages.Add(new PELVAVIOMessage(Resources.DatabaseError, MessageType.Error));
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Any package whose PrintStatus is not PRINTED makes the shipment AutoArchiveWarning. When
        /// all packages are printed, including when there are none, it becomes
        /// Processed_ReturnsLabel if returns or the RalriNia group option is enabled, and
        /// AutoArchiveAccepted otherwise.
        /// </summary>
        private void SetShipmentProcessFlag(Shipment shipment)
        {
            bool printed = true;
            //check if all packages in shipment where printed, if one failed the shipment is principed with warning
            foreach (var package in shipment.Packages)
            {
                if (package.PrintStatus != PrintStatus.PRINTED)
                    printed = false;
            }
            if (printed)
            {
                if (shipment.Returns.Enabled || (shipment.GroupShipment != null && shipment.GroupShipment.RalriNia != null && shipment.GroupShipment.RalriNia.Enabled))
                    shipment.Status = ShipmentStatus.Processed_ReturnsLabel;
                else
                    shipment.Status = ShipmentStatus.AutoArchiveAccepted;
            }
            else
            {
                shipment.Status = ShipmentStatus.AutoArchiveWarning;
            }
        }

        /// <summary>
        /// Ships the returns part and judges the outcome by ReturnReply rather than by the
        /// top-level reply. Failures in batch-from-hold or group jobs are inserted as ERROR
        /// records. On success, the shipment is marked returns-only and saved once per returned
        /// consignment number.
        /// </summary>
        private ProcessingResults ProcessReturnShipment(ProcessingInformation i)
        {
            _EventAggregator.GetEvent<ShippingProviderStatusUpdate>().Publish(
              new ShippingStatusUpdatePayload()
              {
                  Message = Resources.PrintingShipment,
                  Title = Resources.PrintingShipment,
                  ProcessID = i.Shipment.UniqueID,
                  NotificationArea = true,
                  UpdateStatus = ShippingStatusUpdatePayload.Status.Update
              });
            int? iDatabaseID = i.Shipment.DatabaseID;
            // shipment and i.Shipment are the same object, so status changes made through either
            // name are the same changes.
            Shipment shipment = i.Shipment;
            ProcessingResults result = new ProcessingResults();
            ShipmentReply shippingReply = new ShipmentReply();
            DatabaseMessage<string> databaseStatus = new DatabaseMessage<string>();


            //show in the status window we are processing
            UpdateUIStatus(Resources.PrintingShipment, i.Shipment.UniqueID);

            shippingReply = _ShippingProvider.Ship(shipment, i.UniquePackageIDsToPrint);
            result.Reply = shippingReply;
            if (shippingReply.ReturnReply.Error)
            {
                if (shippingReply.FormattedReplyMessage().Contains("canceled by integration"))
                {
                    result.CanceledByLinkIntegration = true;
                    result.ErrorMesssage = shippingReply.FormattedReplyMessage();
                    
                }
                else
                {

                    result.Error = true;
                    result.ErrorMesssage = shippingReply.ReturnReply.FormattedReplyMessage();

                    if (i.ProcessType == ProcessingInformation.ProcessingMethod.BatchFromHold || i.GroupShipment)
                    {
                        //set shipment to an error status
                        shipment.Status = ShipmentStatus.ERROR;
                        databaseStatus = _PELVAVIOShippingDatabaseProvider.InsertAsync(shipment, UserID, GroupID, false).GetAwaiter().GetResult();
                    }
                }
            }
            else
            {
                i.Shipment.Status = ShipmentStatus.AutoArchiveAccepted;
                i.Shipment.Returns.ReturnsOnly = true;

                if (i.ProcessType == ProcessingInformation.ProcessingMethod.Reprint)
                {

                }
                else
                {
                    // Each consignment number is written to the shipment and saved in turn; with
                    // two numbers the record is written twice and keeps the last number. With no
                    // numbers nothing is saved, and the status stays AutoArchiveAccepted.
                    foreach (var number in shippingReply.ReturnReply.ConsignmentNumbers)
                    {
                        shipment.ConsignmentNumber = number;
                        shipment.Status = ShipmentStatus.Processed_ReturnsLabel;

                        if (iDatabaseID != null)
                        {
                            databaseStatus = _PELVAVIOShippingDatabaseProvider.UpdateAsync((int)iDatabaseID, shipment).GetAwaiter().GetResult();
                            // A failed update of the record the shipment arrived with throws; the
                            // other save paths only add a database error to the reply.
                            if (!databaseStatus.Status)
                                throw new Exception(databaseStatus.DetailedError);
                        }
                        else
                        {
                            if (shipment.DatabaseID != null)
                            {
                                databaseStatus = _PELVAVIOShippingDatabaseProvider.UpdateAsync((int)shipment.DatabaseID, shipment).GetAwaiter().GetResult();
                            }
                            else
                            {
                                databaseStatus = _PELVAVIOShippingDatabaseProvider.InsertAsync(shipment, UserID, GroupID, false).GetAwaiter().GetResult();
                            }
                        }

                        if (!databaseStatus.Status)
                        {
                            shipment.DatabaseID = databaseStatus.RecordID;
                            shippingReply.ReplyMessages.Add(new PELVAVIOMessage(Resources.DatabaseError, MessageType.Error));
                        }
                    }
                }
            }

            return result;
        }
        #region status window
        /// <summary>
        /// Opens the status dialog for the given job ID, always under the printing-shipment title.
        /// </summary>
        private void UpdateUIStatus(string message, string id)
        {
            OpenStatus(message, Resources.PrintingShipment, id);
        }
        /// <summary>
        /// Publishing is queued on the dispatcher with BeginInvoke, so the dialog opens
        /// asynchronously and this method returns at once; the dialog offers no cancel button.
        /// </summary>
        private void OpenStatus(string message, string title, string processID)
        {
            _Dispatcher.BeginInvoke(new Action(() =>
            {
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(new OpenStatusEvent()
                {
                    JobGUID = processID,
                    AllowCancel = false,
                    Message = message,
                    Title = title
                });
            }));
        }
        /// <summary>
        /// Sends a new message to the open status dialog for the given job, also queued on the
        /// dispatcher.
        /// </summary>
        private void UpdateStatus(string processId, string message)
        {
            _Dispatcher.BeginInvoke(new Action(() =>
            {
                _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage()
                { JobGUID = processId, Message = message });
            }));
        }
        /// <summary>
        /// Closes the status dialog for the given job by publishing the status-canceled event on
        /// the dispatcher.
        /// </summary>
        private void CloseStatus(string processId)
        {
            _Dispatcher.BeginInvoke(new Action(() =>
            {
                this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel()
                {
                    JobGUID = processId
                });
            }));
        }
        #endregion

        /// <summary>
        /// Resolves the printer service on every access and returns its current printer.
        /// </summary>
        private Printer Printers
        {
            get
            {
                return _Container.Resolve<PELVAVIO.Shipping.BusinessObjects.Services.IPrinters>().GetPrinter();
            }
        }
        /// <summary>
        /// Messages are dropped when no logger was resolved; all entries use the "PELVAVIO
        /// Shipping" category.
        /// </summary>
        private void Log(string message, Priority priority = Priority.High, TraceEventType trace = TraceEventType.Information, int logNumber = 0)
        {
            if (_Logger != null)
            {
                _Logger.Log(message, "PELVAVIO Shipping", priority, logNumber, trace);
            }
        }
        /// <summary>
        /// Timing messages go to the process logger under "AtomicShip"; empty messages and a
        /// missing logger are ignored.
        /// </summary>
        private void LogPerformance(string msg)
        {
            if (_ShippingProcessLogger != null && !string.IsNullOrEmpty(msg))
            {
                _ShippingProcessLogger.LogMessage("AtomicShip", msg);
            }
        }

        /// <summary>
        /// Returns the ID of the resolved user only when that user exists and is authenticated;
        /// otherwise returns null. This value is passed to every insert.
        /// </summary>
        public int? UserID
        {
            get
            {
                IUser user = _Container.Resolve<IUser>();
                if (user != null)
                {
                    if (user.IsAuthenticated)
                    {
                       return user.UserId;                      
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Like UserID, but it also needs a parent group, and returns that group's ID.
        /// </summary>
        public int? GroupID
        {
            get
            {
                IUser user = _Container.Resolve<IUser>();
                if (user != null && user.ParentGroup != null)
                {
                    if (user.IsAuthenticated)
                    {
                        return user.ParentGroup.GroupId;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// The timeout given to each receiver of a group shipment.
        /// </summary>
        public const int GENERAL_TIME_OUT = 20000;
    }
}
