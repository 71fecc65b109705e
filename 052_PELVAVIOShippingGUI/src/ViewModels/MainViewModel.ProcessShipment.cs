/*
 * Ships the current or a given shipment and applies address-book and article data to the main
 * screen. ProcessShipmentAsync waits briefly for a pending package add and maps printers. It then
 * lets the link integration veto, sets group, consolidation and print options, and calls the
 * shipping service while the ship buttons are disabled, reporting or clearing afterwards.
 * SetAddress copies a chosen address into the delivery, pickup, recipient or sender slot; for
 * group shipments it instead appends the address to the receiver list after country and account
 * checks, bracketed by before and after integration events. SetArticles fills ArticleDescriptions
 * from a background fetch.
 */
#region NameSpaces
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Constants;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PELVAVIO.Shipping.GUI.Events;
using PELVAVIO.Shipping.GUI.Services;
using PELVAVIO.Shipping.GUI.Views;
using PriraVik.Languages.Resources;
using IBatchHelper = PELVAVIO.Shipping.BusinessObjects.Services.IBatchHelper;
using TraceEventType = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using System.Threading.Tasks;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PriraVik.BusinessObjects.Shipping;
using System.Windows.Threading;
using PELVAVIO.Shipping.BusinessObjects.Print;
using Microsoft.Practices.Prism.Regions;
using System.Threading;


#endregion
using Shipment = PELVAVIO.Shipping.BusinessObjects.Shipment;
using Message = PriraVik.Client.Infrastructure.Message;
using Printer = PELVAVIO.Shipping.BusinessObjects.Printer;
namespace PELVAVIO.Shipping.GUI.ViewModels
{
    public partial class MainViewModel : ViewModelBase, IMainViewModel, IBatchHelper
    {
        /// <summary>
        /// Returns true on every path, including integration cancels and failures, so callers
        /// cannot use the result to tell success from failure; outcomes reach the user through
        /// messages and screen clearing instead. When existingShipment is null the screen's
        /// PELVAVIOShipment is processed.
        /// </summary>
        private async Task<bool> ProcessShipmentAsync(bool printAll, ProcessingInformation.ProcessingMethod processType, Shipment existingShipment = null)
        {
            // The shipping and consolidation services are built fresh for each call from the
            // container rather than resolved as shared instances.
            ITNTShippingServiceAsync service = new PELVAVIOShippingServiceAsync(this._Container);
            IShipmentConsolidationService consolidationService = new ShipmentConsolidationService(_Container);
            IPrintShipmentSelect printSelect = _Container.Resolve<IPrintShipmentSelect>();
            // Adds the package being edited before shipping; the loop below polls AddingPackage so
            // the shipment does not go out ahead of it.
            AddNewPackage(false);
            int AddingPackageTimeCounter = 0;
            while (AddingPackage)
            {
                // Polls every 20 ms; the counter first exceeds 3000 after 151 sleeps (3020 ms),
                // after which processing continues even if the package add has not finished.
                Thread.Sleep(20);
                AddingPackageTimeCounter += 20;
                if (AddingPackageTimeCounter > 3000)
                {
                    // 3 Seconds Maximum to wait for the package to be Added Before Printing the Shipment.
                    break;
                }
            }

            ProcessingInformation processingParameters = new ProcessingInformation();
            Shipment pelvavio = this.PELVAVIOShipment;
            if (existingShipment != null)
            {
                pelvavio = existingShipment;
            }

            // MapPrinters
            Printer p = _Container.Resolve<PELVAVIO.Shipping.BusinessObjects.Services.IPrinters>().GetPrinter();
            // MapPrinters takes the shipment by ref, so the reference stored in
            // processingParameters.Shipment below is the one left after mapping.
            MapPrintersClass.MapPrinters(ref pelvavio, p);

            processingParameters.Shipment = pelvavio;
            processingParameters.ProcessType = processType;

            // A false result from the before-leave-screen integration event aborts before anything
            // is sent, with the ship buttons re-enabled and true returned.
            var fireResult = _LinkIntegration.FireBeforeEvent(pelvavio, "PELVAVIO_BEFORE_SHIPMENT_LEAVE_SCREEN");
            if (!fireResult)
            {
                this.EnableDisableShipButtons(true);
                Log("before shipment leave screen canceled by integration", Priority.High, TraceEventType.Information);
                return true;
            }
            // Group shipments skip consolidation and leave PrintAll at its default; only single
            // shipments get the consolidation check and the caller's printAll.
            if (pelvavio.GroupShipment.Enabled)
            {
                processingParameters.GroupShipment = true;
                processingParameters.GroupSortOptions = this.GroupSortType;

            }
            else
            {
                if (this.Consolidate)
                {
                    // Item1 reports whether a consolidation target was found and Item2 is that
                    // shipment; when Item1 is false no target is set and the shipment is processed
                    // alone.
                    var shipmentToUse = await consolidationService.CheckConsolidationAsync(pelvavio);
                    if (shipmentToUse.Item1)
                    {
                        processingParameters.ShipmentToConsolidateTo = shipmentToUse.Item2;
                    }
                    processingParameters.PrintAll = printAll;
                }
                else
                {
                    processingParameters.PrintAll = printAll;
                }
            }
            // The invoice value check applies only to non-group commodity shipments under customs
            // control, e.g. an invoice amount of 100 against a total customs value of 120 triggers
            // the prompt, while equal amounts do not.
            if (!processingParameters.GroupShipment)
            {
                // Reads CustomsControlled from this.Shipment but the amounts from pelvavio, which
                // may be a different object when an existing shipment was passed in.
                if (pelvavio.DocumentCommodityType == Shipping.BusinessObjects.Enums.CommodityDocuments.Commodities
                    && this.Shipment.CustomsControlled
                    && pelvavio.InvoiceValue.Amount != pelvavio.TotalCustomsValue)
                {
                    // A true answer means the user chose to correct the invoice value, so focus
                    // moves to that field and processing stops before the service call.
                    if (await ContinueInvoiceValueEdit())
                    {
                        this.ShipScreenFocusManager.InvoiceValue = true;
                        this.EnableDisableShipButtons(true);
                        return true;
                    }
                }
            }
            // Buttons stay disabled only for the span of the service call, between the open and
            // close status updates keyed by the shipment's UniqueID.
            this.EnableDisableShipButtons(false);
            // Packages are normalized on the shipment actually sent, which may be the passed-in
            // one rather than the screen's.
            processingParameters.Shipment.NormalizePackages();
            this.ShippingStatusUpdate(Resources.PrintingShipment, Resources.PrintingShipment, processingParameters.Shipment.UniqueID, true, ShippingStatusUpdatePayload.Status.Open);
            ProcessingResults result = await service.ProcessShipmentAsync(processingParameters);
            this.ShippingStatusUpdate(string.Empty, string.Empty, processingParameters.Shipment.UniqueID, false, ShippingStatusUpdatePayload.Status.Close);
            this.EnableDisableShipButtons(true);

            // An integration cancel returns silently, with no message and no clearing.
            if (result.CanceledByLinkIntegration)
            {
                return true;
            }
            // Validation failures show the service's error message and leave the screen as it is
            // so the user can correct it.
            if (result.ValidationFailed)
            {
                _Commands.DisplayMessage(Resources.Error, result.ErrorMesssage);
            }
            else if (!result.CanceledByLinkIntegration
                && !(result.Reply != null && result.Reply.FormattedReplyMessage().Contains("canceled by integration"))
                && !(result.Error && result.Reply != null && result.Reply.DoNotDisplayError))
            {
                // Reached unless the reply text contains "canceled by integration" or an error
                // reply asks not to be displayed; both of those cases end with no message and no
                // clearing.
                if (result.Error)
                {
                    _Commands.DisplayMessage(Resources.Error, result.ErrorMesssage);
                    // After a failed group shipment the screen is cleared anyway, while a failed
                    // single shipment keeps its data.
                    if (pelvavio.GroupShipment.Enabled)
                        this.Clear(true, true);
                }
                else
                {
                    // DoClear acts as a one-shot suppressor: when false, one successful shipment
                    // leaves the screen populated, and it is reset to true so the next success
                    // clears again.
                    if (this.DoClear)
                    {
                        this.Clear(true, true);
                    }
                    DoClear = true;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Attaches the current printer to the screen's shipment, marks whether the user picked
        /// documents, and hands off to the single-argument PrintDocuments overload with a new
        /// payload carrying the same PrintAll and shipment.
        /// </summary>
        private void PrintDocuments(PrintDocumentsPayload documentsetToPrint, IBatchHelper iBatchHelper)
        {
            ITNTShippingService service = _Container.Resolve<ITNTShippingService>();
            IPrintShipmentSelect printSelect = _Container.Resolve<IPrintShipmentSelect>();
            var pelvavio = this.PELVAVIOShipment;

            Printer p = _Container.Resolve<PELVAVIO.Shipping.BusinessObjects.Services.IPrinters>().GetPrinter();
            pelvavio.Printers = p;
            // UserSelectedPrintedDocuments is the inverse of PrintAll: printing all means no user
            // selection.
            documentsetToPrint.shipment.Documents.UserSelectedPrintedDocuments = documentsetToPrint.PrintAll ? false : true;
            this.PrintDocuments(new PrintDocumentsPayload { PrintAll = documentsetToPrint.PrintAll, shipment = documentsetToPrint.shipment });
            // The status is closed here only for non-group shipments, using the screen shipment's
            // UniqueID rather than the payload shipment's.
            if (!documentsetToPrint.shipment.GroupShipment.Enabled)
                this.CloseStatus(pelvavio.UniqueID);
        }

        /// <summary>
        /// Applies an address picked in the address search to the slot named by its
        /// PELVAVIOAddressType. It returns without changes when the before-update integration event
        /// vetoes or a group-receiver check fails, and those early returns also skip the customs
        /// check and the after event.
        /// </summary>
        private void SetAddress(PELVAVIOAddressesSearchSendToScreenPayload t)
        {
            Address address;
            // A positive numeric ID already in the group receiver list reuses that receiver's
            // data, e.g. ID "42" with a receiver "42" in the list copies the listed receiver; IDs
            // such as "0" or non-numeric ones copy the search result.
            var duplicates = _Shipment.GroupShipment.ReceiverList.Where(x => x.ID == t.Address.ID);
            int idNumber;
            if (int.TryParse(t.Address.ID, out idNumber) && idNumber > 0 && duplicates.Any())
                address = new Address(duplicates.First());
            else
                address = new Address(t.Address);

            // The same dictionary goes to both the before and after update events, so handlers of
            // both see the address object built above.
            Dictionary<String, Object> d = new Dictionary<string, object> { { "Object", address }, { "ADDRESS_TYPE", t.Address.AddressType } };
            bool result = _LinkIntegration.FireBeforeEvent(d, "PELVAVIO_BEFORE_UPDATE_ADDRESS");
            if (!result)
            {
                Log("Set address canceled by integration", Priority.High, TraceEventType.Information);
                return;
            }

            switch (t.Address.PELVAVIOAddressType)
            {
                case PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.Delivery:
                    this.Shipment.Delivery = address;
                    this.Shipment.Delivery.AddressType = PELVAVIOAddressTypes.Delivery;
                    // Delivery turns off the delivery email alert, as recipient and sender do for
                    // theirs; pickup leaves alerts alone.
                    this.Shipment.SpecialServices.EmailAlerts.Delivery = false;
                    break;
                case PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.Pickup:
                    this.Shipment.Pickup = address;
                    this.Shipment.Pickup.AddressType = PELVAVIOAddressTypes.Pickup;
                    break;
                case PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.Recipient:
                    this.Shipment.SpecialServices.EmailAlerts.Recipient = false;
                    if (this.Shipment.GroupShipment.Enabled == true)
                    {
                        #region checking if there's any missing fields (accountnumber or sender address isn't present)
                        // In group mode a receiver is refused when RalriNia is enabled and the
                        // sender is empty, or otherwise when the receiver pays and the address has
                        // an empty account number.
                        if (this.Shipment.GroupShipment.RalriNia.Enabled == true)
                        {
                            if (this.Shipment.Sender.IsEmpty)
                            {
                                _Commands.DisplayMessage(Resources.Error, Resources.EnterRalriNiaSenderBeforeReceiver);
                                return;
                            }
                        }
                        else
                        {
                            // send out message to the user if the payment type is Recipient and the
                            // account number is empty.  We will kill the "add receiver" action and we won't be
                            // able to add more to the "pile"
                            if (this.Shipment.PaymentType == PELVAVIO.Shipping.BusinessObjects.Enums.PaymentTypes.RECIEVER)
                            {
                                if (address.AccountNumber == "")
                                {
                                    _Commands.DisplayMessage(Resources.Error, Resources.RalriNiaReceiverAccountNumberRequired);
                                    return;
                                }
                            }
                        }
                        #endregion

                        #region to see if Locale is national or international
                        if (this.Shipment.GroupShipment.ReceiverList.Count > 0)
                        {
                            // The first receiver decides the group's locale: a sender country
                            // equal to it makes the group national, a different one international.
                            if (this.Shipment.Sender.Country == this.Shipment.GroupShipment.ReceiverList[0].Country)
                            {
                                this.Shipment.GroupShipment.IntlShipment = false;
                            }
                            else
                                this.Shipment.GroupShipment.IntlShipment = true;
                            if (this.Shipment.GroupShipment.Enabled)
                            {
                                // Later receivers must agree with that locale, e.g. a sender and
                                // first receiver both in NL make the group national, so a DE
                                // receiver is rejected and the second recipient fields are
                                // cleared.
                                if ((this.Shipment.GroupShipment.IntlShipment && this.Shipment.Sender.Country == t.Address.Address.Country) ||
                                    (this.Shipment.GroupShipment.IntlShipment == false && this.Shipment.Sender.Country != t.Address.Address.Country))
                                {
                                    Message msg = new Message();
                                    msg.MessageContents = Resources.RalriNiaReceiversError;
                                    msg.Title = Resources.Error;
                                    this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                    this.RecipientID2 = "";
                                    this.RecipientCompany2 = "";
                                    this.RecipientContact2 = "";
                                    return;
                                }
                            }
                        }
                        #endregion

                        // Duplicates are refused by ID; the list gets a new copy of the search
                        // result, not the address variable built above.
                        var match = this.Shipment.GroupShipment.ReceiverList.FirstOrDefault(x => x.ID == t.Address.ID);
                        if (match == null)
                        {
                            this.Shipment.GroupShipment.ReceiverList.Add(new Address(t.Address));
                        }
                        else
                        {
                            Message msg = new Message();
                            msg.MessageContents = Resources.ReceiverAlreadyExistsInGroup;
                            msg.Title = Resources.Error;
                            this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                            return;
                        }
                        // After adding, the recipient slot is reset to an empty address carrying
                        // only the receiver's country, ready for the next receiver.
                        this.Shipment.Recipient = new Shipping.BusinessObjects.Address();
                        this.Shipment.Recipient.Country = t.Address.Address.Country;


                        this.RecipientID2 = "";
                        this.RecipientCompany2 = "";
                        this.RecipientContact2 = "";

                        // TotalGroupReceivers mirrors the list count, e.g. 3 after the third
                        // receiver is added.
                        this.TotalGroupReceivers = this.Shipment.GroupShipment.ReceiverList.Count;
                    }
                    else
                    {
                        this.Shipment.Recipient = address;
                        this.Shipment.Recipient.AddressType = PELVAVIOAddressTypes.Receiver;
                        // Receiver-paid shipments take the account number from the chosen
                        // recipient; the sender branch does the same for sender-paid ones using
                        // PELVAVIOAccountNumber.
                        if (this.Shipment.PaymentType == PELVAVIO.Shipping.BusinessObjects.Enums.PaymentTypes.RECIEVER)
                        {
                            this.Shipment.AccountNumber = t.Address.AccountNumber;
                        }
                        // Backing fields are written directly and the PropertyChanged calls after
                        // the branch refresh the bindings; in group mode those calls run too,
                        // though the fields are left unchanged there.
                        this._RecipientID = t.Address.ID;
                        this._RecipientCompany = t.Address.Address.Company;
                        this._RecipientContact = t.Address.Address.Contact;
                    }
                    OnPropertyChanged("RecipientID");
                    OnPropertyChanged("RecipientCompany");
                    OnPropertyChanged("RecipientContact");
                    break;
                case PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.Sender:
                    this.Shipment.SpecialServices.EmailAlerts.Sender = false;
                    this.Shipment.Sender = address;
                    this.Shipment.Sender.AddressType = PELVAVIOAddressTypes.Sender;
                    this._SenderID = t.Address.ID;
                    this._SenderCompany = t.Address.Address.Company;
                    this._SenderContact = t.Address.Address.Contact;

                    if (this.Shipment.PaymentType == PELVAVIO.Shipping.BusinessObjects.Enums.PaymentTypes.SENDER)
                    {
                        this.Shipment.AccountNumber = t.Address.PELVAVIOAccountNumber;
                    }
                    OnPropertyChanged("SenderID");
                    OnPropertyChanged("SenderCompany");
                    OnPropertyChanged("SenderContact");
                    break;
            }
            // Runs after every address change that was not rejected, followed by the after-update
            // integration event.
            CheckCustomsControlled();
            _LinkIntegration.FireAfterEvent(d, "PELVAVIO_AFTER_UPDATE_ADDRESS");

            // City routing is looked up on a background task that is not awaited, so SetAddress
            // returns before routing is known; any exception is only logged.
            Task.Factory.StartNew(() =>
            {
                #region Set City Routing
                // Empty addresses skip the lookup; otherwise city, country and postal code form
                // the search criteria.
                if (!address.IsEmpty)
                {
                    try
                    {
                        PriraVik.Client.Infrastructure.Services.CitySearchCriteria c = new PriraVik.Client.Infrastructure.Services.CitySearchCriteria();
                        c.CityName = address.City;
                        c.CountryCode = address.Country;
                        c.PostalCode = address.PostalCode;
                        this.GetCityRouting(c);
                    }
                    catch (Exception ex)
                    {
                        string methodName = MethodBase.GetCurrentMethod().Name;
                        this._Logger.Log(methodName + System.Environment.NewLine + ex.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Information);
                    }
                }
                #endregion
            });

        }


        /// <summary>
        /// Loads all articles on a background task and publishes their descriptions, sorted
        /// alphabetically, to ArticleDescriptions; a failed fetch is logged and leaves the list
        /// unchanged.
        /// </summary>
        private void SetArticles()
        {
            ITNTArticlesProvider provider = _Container.Resolve<ITNTArticlesProvider>();
            Task.Factory.StartNew(() =>
            {
                try
                {
                    List<PELVAVIOArticle> articles = provider.Get(null, new List<int>(), true);
                    
                    // The list is built and assigned on the UI thread via BeginInvoke, so the
                    // bound property changes on the dispatcher; that work runs after the try block
                    // has exited, so the catch does not cover it.
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(()=>{
                        List<string> articleDescriptions = new List<string>();
                        foreach(PELVAVIOArticle ta in articles)
                        {
                            articleDescriptions.Add(ta.Description);
                        }
                        ArticleDescriptions = articleDescriptions.OrderBy(k=>k).ToList();
                    }));
                }
                catch (Exception ex)
                {
                    string methodName = MethodBase.GetCurrentMethod().Name;
                    this._Logger.Log(methodName + System.Environment.NewLine + ex.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Information);
                }
            });
        }

    }
}
