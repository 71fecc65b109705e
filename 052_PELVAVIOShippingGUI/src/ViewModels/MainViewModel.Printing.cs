/*
 * Loads stored shipments into the screen and drives printing for the main shipping view model.
 * ShipFromHistory and UpdateShipment check the UK national receiver rule, then copy a stored
 * shipment into PELVAVIOShipment. PrintDocuments picks the packages to print on a background task,
 * fires the before-print integration events, and then, on the dispatcher, hands the outbound
 * shipment to PrintShipmentApplyTrackingNumbers and an optional cloned return shipment to
 * PrintShipmentReturns. The outbound and return steps coordinate through the shared fields
 * _OutboundWithReturnComplete, _CancelReturn and _GroupShipmentComplete. The status dialog is
 * opened, updated and closed by publishing aggregator events keyed by the shipment UniqueID.
 */
using PriraVik.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using PELVAVIO.Shipping.GUI.Services;
using PELVAVIO.Shipping.GUI.Models;
using System.Threading.Tasks;
using PELVAVIO.Shipping.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Languages.Resources;
using System.Windows;
using Unity;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PELVAVIO.Shipping.GUI.Events;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.BusinessObjects.Integration;

using Address = PELVAVIO.Shipping.BusinessObjects.Address;
namespace PELVAVIO.Shipping.GUI.ViewModels
{
   public partial class MainViewModel : ViewModelBase, IMainViewModel, IBatchHelper
   {
      private void ShipFromHistory(ShipFromHistoryEventPayload payload)
      {
         // Reprint stays on the view model after this call. PrintShipmentApplyTrackingNumbers and
         // PrintShipmentReturns read it later to choose between saving to the database and only
         // clearing the screen.
         Reprint = payload.RePrint;

         // A UK_National sender may only ship to a receiver whose Country is "GB", and an empty
         // receiver passes the check. On a breach the error is shown and the recall stops before
         // anything is loaded, unlike UpdateShipment, which repairs the receiver instead.
         if (payload.Shipment.Sender.AccountType == PELVAVIOAccountType.UK_National && !payload.Shipment.Receiver.IsEmpty)
         {
            if (payload.Shipment.Receiver.Country != "GB")
            {
               _Commands.DisplayMessage(Resources.Error, PELVAVIOValidation.UKNationalAccountError);
               return;
            }
         }

         // The background task stores any exception here instead of letting the task fault. The
         // continuation below is registered with OnlyOnRanToCompletion, so a faulted task would
         // skip it entirely.
         Exception exOutput = default(Exception);

         Task.Run(() =>
         {
            try
            {
               LogPerformance("Start SET PELVAVIOShipment - ShipFromHistory");
               // The PELVAVIOShipment setter runs on the pool thread, and the LogPerformance calls
               // on either side time that assignment.
               PELVAVIOShipment = payload.Shipment.CloneObject();
               LogPerformance("End SET PELVAVIOShipment - ShipFromHistory");
            }
            catch (Exception ex)
            {
               exOutput = ex;
            }
         }).ContinueWith(antecedent =>
         {
            // This continuation also runs when the clone threw, because the exception was caught.
            // ShipShipment is therefore still called, and the stored exception is logged
            // afterwards.
            FromHistory = true;

            // DoClear is set only when the old shipping service is in use. UpdateShipment sets it
            // to false on the same condition.
            if (!UseNewShippingService)
               DoClear = true;

            // Only the ExpressDocuments shipment type passes true to ShipShipment. Every other
            // type passes false.
            if (payload.Shipment.ShipmentType == ShimentType.ExpressDocuments)
            {
               ShipShipment(true);
            }
            else
               ShipShipment(false);

            if (exOutput != default(Exception))
            {
               var procString = System.Reflection.MethodBase.GetCurrentMethod().Name;
               _Logger.Log(procString + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Information);
            }
         }, TaskContinuationOptions.OnlyOnRanToCompletion);
      }

      /// <summary>
      /// Loads a stored shipment into the screen for editing rather than shipping it. It clears the
      /// screen, copies the shipment in, and then restores sender, currency, totals and the name
      /// fields.
      /// </summary>
      private void UpdateShipment(BusinessObjects.Shipment s)
      {
         // Here an invalid receiver for a UK_National sender is replaced with a blank Address
         // whose Country is "GB", and the edit goes on after the error message.
         if (s.Sender.AccountType == PELVAVIOAccountType.UK_National && !s.Receiver.IsEmpty)
         {
            if (s.Receiver.Country != "GB")
            {
               _Commands.DisplayMessage(Resources.Error, PELVAVIOValidation.UKNationalAccountError);
               s.Receiver = new Address();
               s.Receiver.Country = "GB";
            }
         }

         var PELVAVIOEventProperties = new Dictionary<string, object>();
         PELVAVIOEventProperties.Add("Object", s);
         // The integration result is true when the edit may go ahead. A false result logs the
         // cancellation and returns before the screen is cleared.
         var cancel = _LinkIntegration.FireBeforeEvent(PELVAVIOEventProperties, "PELVAVIO_BEFORE_EDIT_SHIPMENT");

         if (!cancel)
         {
            Log("Edit Shipment canceled by integration", Priority.Low, TraceEventType.Information);
            return;
         }

         // The screen is cleared before the new shipment is assigned, so values from the previous
         // shipment do not remain alongside it.
         Clear(false, false);

         FromHistory = true;
         if (!UseNewShippingService)
            DoClear = false;

         var newShipment = s.CloneObject();

         PELVAVIOShipment = newShipment;

         // SenderID is assigned only when it differs from the stored sender. _LoadingShipment is
         // true for just that assignment and is reset right after it.
         if (this.SenderID != s.Sender.ID)
         {
            _LoadingShipment = true;
            this.SenderID = s.Sender.ID;
            _LoadingShipment = false;
         }
         // The currency is looked up in CurrencyTypes by CurrencyAbbrev. If no entry matches,
         // FirstOrDefault leaves the invoice currency null.
         if (CurrencyTypes != null && CurrencyTypes.Count > 0)
         {
            this.Shipment.InvoiceValue.Currency = CurrencyTypes.FirstOrDefault(k => k.CurrencyAbbrev == s.InvoiceValue.Currency.CurrencyAbbrev);
         }
         CalcShipmentTotals("ALL");
         this.TabShipSelected = true;
         EditSpecialService(SpecialServiceTypes.TransShipment);
         this.Shipment.ScrollSpecialServicesToTop = true;

         // A recalled group or RalriNia shipment is edited as a single shipment. The group flag and
         // receiver list are reset, and the ship buttons are enabled again.
         if (this.Shipment.GroupShipment.Enabled || this.Shipment.GroupShipment.RalriNia.Enabled)
         {
            EnableDisableShipButtons(true);
            this.Shipment.GroupShipment.Enabled = false;
            this.Shipment.GroupShipment.ReceiverList = new ObservableCollection<Address>();
         }
         // The same _LoadingShipment guard wraps the four company and contact assignments copied
         // from the stored receiver and sender.
         _LoadingShipment = true;
         RecipientCompany = s.Receiver.CompanyName;
         RecipientContact = s.Receiver.ContactName;
         SenderCompany = s.Sender.CompanyName;
         SenderContact = s.Sender.ContactName;
         _LoadingShipment = false;
         DefaultSenderSet = true;
      }

      /// <summary>
      /// Selects packages, asks integration for permission, and starts the outbound and return
      /// prints. A null payload, or a payload without a shipment, does nothing.
      /// </summary>
      private void PrintDocuments(PrintDocumentsPayload p)
      {
         if (p != null)
         {
            if (p.shipment != default(BusinessObjects.Shipment))
            {
               LogPerformance("Start Print Documents");
               var shipment = p.shipment;
               // Packages are normalized before any package ID is read, so the selection below
               // works on the normalized list.
               shipment.NormalizePackages();

               var srv = _Container.Resolve<IPrintShipmentSelect>();
               var results = new PrintResults();

               Exception exOutput = default(Exception);

               Task.Run(() =>
               {
                  try
                  {
                     // A Link reference search names the packages to print itself.
                     if (p.PackageIDsToPrint != null)
                     {
                        results.Cancel = false;
                        results.PackagesToPrint = p.PackageIDsToPrint;
                        results.Shipment = shipment;
                     }
                     else if (p.PrintAll)
                     {
                        results.Cancel = false;
                        if (shipment.Consolidated)
                        {
                           var pkgs = new List<string>();
                           foreach (var pkg in shipment.Packages)
                           {
                              if (pkg.PrintStatus == PrintStatus.Reprint)
                                 pkgs.Add(pkg.UniqueID);
                           }
                           results.PackagesToPrint = pkgs;
                        }
                        else
                           results.PackagesToPrint = shipment.Packages.Select(k => k.UniqueID).ToList();
                        results.Shipment = shipment;
                     }
                     else
                     {
                        // Otherwise the IPrintShipmentSelect service chooses. The shipment is
                        // passed by ref with the ACS document flag set first, and the returned
                        // PrintResults replaces the local results.
                        shipment.Documents.ACSDocument = this.EnableACSDocument;
                        results = srv.PackagesToPrint(ref shipment, FromHistory);
                     }
                  }
                  catch (Exception ex)
                  {
                     exOutput = ex;
                  }
               }).ContinueWith(antecedent =>
               {
                  // An exception in the selection step is logged and shown. No print happens and
                  // the ship buttons are enabled again.
                  if (exOutput != default(Exception))
                  {
                     var procString = System.Reflection.MethodBase.GetCurrentMethod().Name;
                     _Logger.Log(procString + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Information);
                     _Commands.DisplayMessage(Resources.Error, exOutput.Message);
                     EnableDisableShipButtons(true);
                  }
                  else if (results.Cancel)
                  {
                     EnableDisableShipButtons(true);
                  }
                  else
                  {
                     // PrintAll sends the bare shipment to PELVAVIO_BEFORE_PRINT_ALL. A partial
                     // print sends a dictionary with the shipment and the package ID list to
                     // PELVAVIO_BEFORE_PRINT_SOME. A false answer from either stops here.
                     if (p.PrintAll)
                     {
                        bool ans = _LinkIntegration.FireBeforeEvent(shipment, "PELVAVIO_BEFORE_PRINT_ALL");

                        if (!ans)
                        {
                           Log("before print all canceled by integration", Priority.Low, TraceEventType.Information);
                           return;
                        }
                     }
                     else
                     {
                        var PELVAVIOEventProperties = new Dictionary<string, object>();
                        PELVAVIOEventProperties.Add("Object", shipment);
                        PELVAVIOEventProperties.Add("PACKAGES_TO_PRINT", results.PackagesToPrint);
                        bool ans = _LinkIntegration.FireBeforeEvent(PELVAVIOEventProperties, "PELVAVIO_BEFORE_PRINT_SOME");

                        if (!ans)
                        {
                           Log("before print some canceled by integration", Priority.Low, TraceEventType.Information);
                           return;
                        }
                     }

                     // The print work is posted to the dispatcher thread, so the rest of this
                     // block, including the wait loop, runs there.
                     _Dispatcher.BeginInvoke(new Action(() =>
                     {
                        PELVAVIO.Shipping.BusinessObjects.Shipment returnShipment = null;
                        bool waitForReturn = false;
                        // When returns are on, a cloned return shipment keeps only a copy of the
                        // first package, and its return invoice and consignment note flags are
                        // copied from the outbound flags. Returns is then switched off on the
                        // outbound shipment, and the two coordination flags are reset before the
                        // outbound print starts.
                        if (results.Shipment.Returns.Enabled)
                        {
                           // Only print CI and CNR for the returns
                           returnShipment = results.Shipment.CloneObject();
                           returnShipment.Documents.ReturnCommercialInvoice = returnShipment.Documents.OutboundCommericalInvoice;
                           returnShipment.Documents.ReturnConsignmentNote = returnShipment.Documents.OutboundConsignmentNote;
                           if (returnShipment.Packages.Count > 0)
                           {
                              var pkg = returnShipment.Packages[0].CloneObject("");
                              returnShipment.Packages.Clear();
                              returnShipment.Packages.Add(pkg);
                           }

                           results.Shipment.Returns.Enabled = false;
                           waitForReturn = true;
                           _OutboundWithReturnComplete = false;
                           _CancelReturn = false;
                        }

                        // A returns-only shipment skips the outbound print. The return is then
                        // printed at once, without waiting.
                        if (!results.Shipment.Returns.ReturnsOnly)
                           PrintShipmentApplyTrackingNumbers(results.Shipment, results.PackagesToPrint, waitForReturn);

                        if (returnShipment != default(BusinessObjects.Shipment))
                        {
                           var trys = 0;
                           if (!results.Shipment.Returns.ReturnsOnly)
                           {
                              // The loop polls every 20 ms until the outbound continuation sets
                              // _OutboundWithReturnComplete. It stops when _CancelReturn is set,
                              // or when trys exceeds 30000, which happens after 1501 sleeps (trys
                              // = 30020); the timeout logs and shows an error.
                              while (!_OutboundWithReturnComplete)
                              {
                                 if (_CancelReturn)
                                    return;

                                 System.Threading.Thread.Sleep(20);
                                 trys += 20;

                                 if (trys > 30000)
                                 {
                                    var procString = System.Reflection.MethodBase.GetCurrentMethod().Name;
                                    _Logger.Log(procString + Environment.NewLine + Resources.ErrorProcessingReturnShipment, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Information);
                                    _Commands.DisplayMessage(Resources.Error, Resources.ErrorProcessingReturnShipment);
                                    return;
                                 }
                              }
                              if (_CancelReturn)
                                 return;
                           }

                           // The return prints only its single remaining package. The ID is added
                           // only when the outbound shipment still has packages.
                           var PackagesToPrint = new List<string>();
                           if(results.Shipment.Packages.Count > 0)
                            PackagesToPrint.Add(returnShipment.Packages[0].UniqueID);

                           PrintShipmentReturns(returnShipment, PackagesToPrint);
                        }
                     }), null);
                  }
               }, TaskContinuationOptions.OnlyOnRanToCompletion);
            }
         }
      }

      /// <summary>
      /// Publishes a non-cancellable status dialog through the event aggregator on the dispatcher.
      /// processID is the key that UpdateStatus and CloseStatus use for the same dialog.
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
         }), null);
      }

      /// <summary>
      /// Posts a new message to the status dialog identified by processId. The publish is queued on
      /// the dispatcher like the other status helpers.
      /// </summary>
      private void UpdateStatus(string processId, string message)
      {
         _Dispatcher.BeginInvoke(new Action(() =>
         {
            _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage()
            {
               JobGUID = processId,
               Message = message
            });
         }), null);
      }

      /// <summary>
      /// Closes the status dialog for processId by publishing StatusDialogCanceled on the
      /// dispatcher.
      /// </summary>
      private void CloseStatus(string processId)
      {
         _Dispatcher.BeginInvoke(new Action(() =>
         {
            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel()
            {
               JobGUID = processId
            });
         }), null);
      }

      /// <summary>
      /// Ships the outbound shipment for the given package IDs and saves the outcome. It always
      /// ends by setting _OutboundWithReturnComplete, which releases the wait loop in
      /// PrintDocuments.
      /// </summary>
      private void PrintShipmentApplyTrackingNumbers(BusinessObjects.Shipment st, List<string> PackagesToPrint, bool waitForReturn = false)
      {
         var reply = new ShipmentReply();
         string groupErrorMsg = "";
         DatabaseMessage<string> result = new DatabaseMessage<string>();
         // The dialog key is st.UniqueID taken before shipping. CloseProgressBar later uses
         // st.UniqueID again, after st has been replaced by the reply's clone.
         OpenStatus(Resources.PrintingPackage, Resources.PrintingShipment, st.UniqueID);

         Exception exOutput = default(Exception);

         Task.Run(() =>
         {
            try
            {
               LogPerformance("Start Ship Shipment - PrintApplyTrackingNumbers");
               reply = this._ShippingProvider.Ship(st, PackagesToPrint);
               LogPerformance("End Ship Shipment - PrintApplyTrackingNumbers");

               // On success st is replaced by a clone of the reply's shipment, so the continuation
               // works with the shipped data.
               st = reply.Shipment.CloneObject();
            }
            catch (Exception ex)
            {
               exOutput = ex;
            }
         }).ContinueWith(antecedent =>
         {
            CloseProgressBar(st.UniqueID);

            // An exception sets _CancelReturn so no return is printed. A single shipment shows the
            // error. Group or batch-from-hold mode instead appends "company: message" to
            // GroupShipmentErrors.
            if (exOutput != default(Exception))
            {
               var procString = System.Reflection.MethodBase.GetCurrentMethod().Name;
               _Logger.Log(procString + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Information);
               _CancelReturn = true;
               if (!Shipment.GroupShipment.Enabled && !_IsBatchPrintFromHold)
                  _Commands.DisplayMessage(Resources.Error, exOutput.Message);
               else
                  this.GroupShipmentErrors.Add(st.Receiver.CompanyName + ":" + Environment.NewLine + exOutput.Message + Environment.NewLine);
               EnableDisableShipButtons(true);
               // _GroupShipmentComplete is left unset while a return is pending.
               // _OutboundWithReturnComplete is still set so the waiting loop can exit and see
               // _CancelReturn.
               if (!waitForReturn)
                  _GroupShipmentComplete = true;
               _OutboundWithReturnComplete = true;
               return;
            }
            if (reply.Error)
            {
               _CancelReturn = true; // Return shipe will never execute if _CancelReturn == true

               // Replies whose message contains "canceled by integration" are not shown again
               // here.
               if (reply.FormattedReplyMessage().Contains("canceled by integration"))
               {
                  // DO Nothing as this was already reported
               }
               else if (!reply.DoNotDisplayError)
               {
                  if (!Shipment.GroupShipment.Enabled && !_IsBatchPrintFromHold)
                     _Commands.DisplayMessage(Resources.Error, reply.FormattedReplyMessage());
                  else
                  {
                     groupErrorMsg = reply.Shipment.Receiver.CompanyName + ":" + Environment.NewLine;
                     groupErrorMsg = groupErrorMsg + reply.FormattedReplyMessage() + Environment.NewLine;
                     this.GroupShipmentErrors.Add(groupErrorMsg);

                     // In group mode the failed shipment is inserted with ValidationFailed status.
                     // In batch-from-hold mode the existing record is updated back to Hold, and a
                     // failed update throws inside this continuation.
                     st.ValidationError = reply.FormattedReplyMessage();
                     if (Shipment.GroupShipment.Enabled)
                     {
                        st.Status = ShipmentStatus.ValidationFailed;
                        result = _PELVAVIOShippingProvider.InsertAsync(st, this.UserID, this.GroupID, false).GetAwaiter().GetResult();
                     }
                     else if (_IsBatchPrintFromHold)
                     {
                        st.Status = ShipmentStatus.Hold;
                        result = _PELVAVIOShippingProvider.UpdateAsync(st.DatabaseID.Value, st, false).GetAwaiter().GetResult();
                        if (!result.Status)
                           throw new Exception(result.DetailedError);
                     }

                     if (!result.Status)
                     {
                        st.DatabaseID = result.RecordID;
                        reply.ReplyMessages.Add(new PELVAVIOMessage(Resources.DatabaseError, MessageType.Information));
                     }
                  }
               }

               EnableDisableShipButtons(true);

               // With advanced debug output on, the shipment input and output are zipped and the
               // folder is opened. Any failure there is ignored, so it cannot change the error
               // handling above.
               if (this._AdvancedDebugOutput)
               {
                  try
                  {
                     var zipFile = AdvancedDebugHelper.OutputShipmentLog(st, Debug_ShipmentInput, Debug_ShipmentOutput);
                     _Commands.NotificationAreaMessage("Error Zip saved to: " + zipFile);
                     AdvancedDebugHelper.OpenFolderForFile(zipFile);
                  }
                  catch(Exception)
                  {
                  }
               }

            }
            else 
            {
               // For RalriNia, the receiver list is reduced to the single receiver that was just
               // shipped.
               if (st.GroupShipment.RalriNia.Enabled)
               {
                  st.Status = ShipmentStatus.Shipped;
                  st.GroupShipment.ReceiverList.Clear();
                  st.GroupShipment.ReceiverList.Add(st.Receiver);
               }
               // Any reply messages on a successful ship are stored on the shipment as
               // ValidationError text.
               if (reply.ReplyMessages != null && reply.ReplyMessages.Count > 0)
               {
                  st.ValidationError = reply.FormattedReplyMessage();
               }
               if (!Reprint)
               {
                  UpdateStatus(st.UniqueID, Resources.UpdatingDatabaseFor + ": " + st.ConsignmentNumber);

                  // DatabaseID is nullable, so two null IDs compare equal. A record that differs
                  // from the screen's shipment is updated under its own ID, and the screen's own
                  // shipment is updated or inserted in the else branch.
                  if (st.DatabaseID != this.PELVAVIOShipment.DatabaseID)
                  {
                     result = _PELVAVIOShippingProvider.UpdateAsync(st.DatabaseID.Value, st, false).GetAwaiter().GetResult();
                     if (!result.Status)
                     {
                        var procString = System.Reflection.MethodBase.GetCurrentMethod().Name;
                        _Logger.Log(procString + Environment.NewLine + result.DetailedError, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Information);
                        _Commands.DisplayMessage(Resources.Error, result.DetailedError);
                     }
                  }
                  else
                  {
                     // An existing record is always updated with type OutboundWithReturn. A new
                     // record gets that type, and has Returns turned off, only when a return is
                     // waiting.
                     if (st.DatabaseID.HasValue)
                     {
                        st.ShipmentType = ShimentType.OutboundWithReturn;
                        result = _PELVAVIOShippingProvider.UpdateAsync(st.DatabaseID.Value, st, false).GetAwaiter().GetResult();
                     }
                     else
                     {
                        if (waitForReturn)
                        {
                           st.Returns.Enabled = false;
                           st.ShipmentType = ShimentType.OutboundWithReturn;
                        }
                        result = _PELVAVIOShippingProvider.InsertAsync(st, this.UserID, this.GroupID, false).GetAwaiter().GetResult();
                     }
                     if (!result.Status)
                     {
                        st.DatabaseID = result.RecordID;
                        reply.ReplyMessages.Add(new PELVAVIOMessage(Resources.DatabaseError, MessageType.Information));
                     }
                  }

                  // Group, return-pending and batch-from-hold prints keep the screen as it is,
                  // unless the shipment came from history.
                  if ((Shipment.GroupShipment.Enabled || waitForReturn || _IsBatchPrintFromHold) && !FromHistory)
                  {
                     // Place holder to bypass the Clear() method
                     // to prevent the Shipment Grid from refreshing
                     // after each group's shipment is shipped
                     // i.e. if a shipment fails, you may want to 
                     // reattempt to ship that same Shipment Payload
                     // if you END to clear it, the payload is recreated
                     // when retry is clicked, I want to prevent it from
                     // having to be recreated....UNLESS...a shipment is
                     // recalled from the Shipment History Grid, then
                     // the Clear() method should be allowed to refresh
                     // the screen automatically, so that the screen is
                     // ready to ship the next Shipment Record from the top
                     // of the user edited view.
                  }
                  else
                  {
                     Clear(true, true);
                  }
               }
               else
               {
                  // A reprint never saves to the database. It only clears the screen and resets
                  // the Reprint flag.
                  Clear(true, true);
                  Reprint = false;
               }
            }

            // _GroupShipmentComplete is set here only when no return follows. With a return,
            // PrintShipmentReturns sets it.
            if (!waitForReturn)
               _GroupShipmentComplete = true;

            _OutboundWithReturnComplete = true;
         }, TaskContinuationOptions.OnlyOnRanToCompletion);
      }

      /// <summary>
      /// Ships the return shipment through the same provider and reads its outcome from
      /// reply.ReturnReply. Errors are reported as in the outbound method, but no return flags are
      /// touched.
      /// </summary>
      private void PrintShipmentReturns(BusinessObjects.Shipment returnShipment, List<string> PackagesToPrint)
      {
         var reply = new ShipmentReply();
         string groupErrorMsg = "";
         DatabaseMessage<string> result = new DatabaseMessage<string>();
         OpenStatus(Resources.PrintingPackage, Resources.PrintingShipment, returnShipment.UniqueID);

         Exception exOutput = default(Exception);

         Task.Run(() =>
         {
            try
            {
               reply = this._ShippingProvider.Ship(returnShipment, PackagesToPrint);
            }
            catch (Exception ex)
            {
               exOutput = ex;
            }
         }).ContinueWith(antecedent =>
         {
            CloseProgressBar(returnShipment.UniqueID);
            if (exOutput != default(Exception))
            {
               var procString = System.Reflection.MethodBase.GetCurrentMethod().Name;
               _Logger.Log(procString + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Information);
               // The group error line uses the return receiver's company name, not the outbound
               // receiver's.
               if (!Shipment.GroupShipment.Enabled && !_IsBatchPrintFromHold)
                  _Commands.DisplayMessage(Resources.Error, exOutput.Message);
               else
                  this.GroupShipmentErrors.Add(returnShipment.Returns.Receiver.CompanyName + ":" + Environment.NewLine + exOutput.Message + Environment.NewLine);
               EnableDisableShipButtons(true);
               return;
            }
            if (reply.ReturnReply.Error)
            {
               if (reply.FormattedReplyMessage().Contains("canceled by integration"))
               {
                  // DO Nothing as this was already reported
               }
               else
               {
                  if (!Shipment.GroupShipment.Enabled && !_IsBatchPrintFromHold)
                     _Commands.DisplayMessage(Resources.Error, reply.ReturnReply.FormattedReplyMessage());
                  else
                  {
                     groupErrorMsg = reply.Shipment.Returns.Receiver.CompanyName + ":" + Environment.NewLine;
                     groupErrorMsg = groupErrorMsg + reply.ReturnReply.FormattedReplyMessage() + Environment.NewLine;
                     // GroupShipmentErrors is created here if it is null, before the failed return
                     // is appended and inserted with ValidationFailed status.
                     if (GroupShipmentErrors == null)
                        GroupShipmentErrors = new List<string>();

                     this.GroupShipmentErrors.Add(groupErrorMsg);
                     returnShipment.Status = ShipmentStatus.ValidationFailed;
                     result = _PELVAVIOShippingProvider.InsertAsync(returnShipment, this.UserID, this.GroupID, false).GetAwaiter().GetResult();
                     if (!result.Status)
                     {
                        returnShipment.DatabaseID = result.RecordID;
                        reply.ReplyMessages.Add(new PELVAVIOMessage(Resources.DatabaseError, MessageType.Information));
                     }
                  }
               }

               EnableDisableShipButtons(true);
            }
            else
            {
               // A successful return is marked Shipped and ReturnsOnly before it is saved.
               returnShipment.Status = ShipmentStatus.Shipped;
               returnShipment.Returns.ReturnsOnly = true;
               if (!Reprint)
               {
                  // Each consignment number in the return reply is written into ConsignmentNumber
                  // in turn, and the shipment is saved once per number. With two numbers, the
                  // second save leaves the second number on the object.
                  foreach (var con in reply.ReturnReply.ConsignmentNumbers)
                  {
                     returnShipment.ConsignmentNumber = con;
                     returnShipment.Status = ShipmentStatus.Shipped;
                     if (returnShipment.DatabaseID != this.PELVAVIOShipment.DatabaseID)
                     {
                        result = _PELVAVIOShippingProvider.UpdateAsync(returnShipment.DatabaseID.Value, returnShipment, false).GetAwaiter().GetResult();
                        if (!result.Status)
                        {
                           var procString = System.Reflection.MethodBase.GetCurrentMethod().Name;
                           _Logger.Log(procString + Environment.NewLine + result.DetailedError, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Information);
                           _Commands.DisplayMessage(Resources.Error, result.DetailedError);
                        }
                     }
                     else
                     {
                        if (returnShipment.DatabaseID.HasValue)
                        {
                           result = _PELVAVIOShippingProvider.UpdateAsync(returnShipment.DatabaseID.Value, returnShipment, false).GetAwaiter().GetResult();
                        }
                        else
                        {
                           result = _PELVAVIOShippingProvider.InsertAsync(returnShipment, this.UserID, this.GroupID, false).GetAwaiter().GetResult();
                        }
                        if (!result.Status)
                        {
                           returnShipment.DatabaseID = result.RecordID;
                           reply.ReplyMessages.Add(new PELVAVIOMessage(Resources.DatabaseError, MessageType.Information));
                        }
                     }
                  }
               }

               Reprint = false;
            }

            // Reply messages are shown under the Ship title for a single shipment, or appended to
            // GroupShipmentErrors in group or batch mode.
            if (reply.ReplyMessages != null && reply.ReplyMessages.Count > 0)
            {
               if (!Shipment.GroupShipment.Enabled && !_IsBatchPrintFromHold)
                  _Commands.DisplayMessage(Resources.Ship, reply.FormattedReplyMessage());
               else
               {
                  var errMsg = reply.Shipment.Receiver.CompanyName + ":" + Environment.NewLine;
                  errMsg = errMsg + reply.FormattedReplyMessage() + Environment.NewLine;
                  this.GroupShipmentErrors.Add(errMsg);
               }
            }
            if (!Shipment.GroupShipment.Enabled)
            {
               Clear(true, true);
            }
         }, TaskContinuationOptions.OnlyOnRanToCompletion);
         // This is set as soon as the task is started, before the continuation above has run.
         _GroupShipmentComplete = true;
      }
      /// <summary>
      /// The command is created on first access and can always execute. It runs a search only when
      /// the parameter is a PELVAVIOAddressTypes value, and any other parameter is ignored.
      /// </summary>
      public ICommand SearchAddressCommand
      {
         get
         {
            if (_SearchAddressCommand == null)
            {
               _SearchAddressCommand = new RelayCommand(
                   param =>
                   {
                      if (param != null && param is PELVAVIOAddressTypes)
                      {
                         var cmds = (PELVAVIOAddressTypes)param;
                         SearchAddress(cmds);
                      }
                   },
                   param => true);
            }
            return _SearchAddressCommand;
         }
      }
      /// <summary>
      /// An empty screen Shipment is created when none exists. UK_National senders pass true for
      /// UseCorrectAccountNumber, and the group flag tells the lookup form whether a group shipment
      /// is being built.
      /// </summary>
      private void SearchAddress(PELVAVIOAddressTypes t)
      {
         if (this.Shipment == null)
            this.Shipment = new Models.Shipment();
         bool UseCorrectAccountNumber = this.Shipment.Sender.AccountType == PELVAVIOAccountType.UK_National ? true : false;
         ITNTAddressBookLookup _Lookup = _Container.Resolve<ITNTAddressBookLookup>();
         _Lookup.DisplaySearchForm(EnumHelpers.ConvertPELVAVIOAddressType(t), this.Current_Screen_ID, this.Shipment.Sender.Country, UseCorrectAccountNumber, false, this.Shipment.GroupShipment.Enabled);
      }

      /// <summary>
      /// Only a payload whose upper-cased ScreenID equals Current_Screen_ID is applied. Its
      /// addresses are appended to the receiver list without removing duplicates.
      /// </summary>
      private void SetGroupAddresses(PELVAVIOAddressesSendAllAddressesToScreenPayload t)
      {
         if (t.ScreenID.ToUpper() == this.Current_Screen_ID)
         {
            foreach (var a in t.Addresses) Shipment.GroupShipment.ReceiverList.Add(a);
         }
      }

      /// <summary>
      /// The setter raises PropertyChanged on every assignment, even when the value is unchanged.
      /// </summary>
      public bool DisplayDryIce
      {
         get
         {
            return this._DisplayDryIce;
         }
         set
         {
            _DisplayDryIce = value;
            OnPropertyChanged("DisplayDryIce");
         }
      }
   }
}
