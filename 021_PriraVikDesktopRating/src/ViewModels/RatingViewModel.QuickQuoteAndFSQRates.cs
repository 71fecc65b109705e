/*
 * Rates the current shipment on a background worker and shows the results, in two flows: a quick
 * quote through the rate provider and a spot quote through the freight spot quote provider. Each
 * flow resolves its provider from the transaction store and opens a status dialog keyed by a new
 * GUID. The service call runs in DoWork, results are handled in RunWorkerCompleted, and the dialog
 * is closed by publishing StatusDialogCanceled with the same GUID. Quick-quote replies go through
 * ProcessLTL, which either rebuilds the shipment as an LTL line item and rates again, or applies
 * handling charges and opens the rate popup. The spot-quote request is copied from Shipment, which
 * GetFSQShipment fills from screen fields, and all parts report errors by publishing
 * DisplayMessageEvent.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Adapters.Services.IntegrationWizard;
using PriraVik.Client.Infrastructure.Enums;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Interfaces;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.Wizard.RatingInteraction;
using PriraVik.Desktop.Rating.Events;
using PriraVik.Desktop.Rating.Models;
using PriraVik.Desktop.Rating.Utilities;
using PriraVik.Rating.BusinessObjects;
using PriraVik.Rating.BusinessObjects.Enums;
using PriraVik.Rating.BusinessObjects.Interfaces;
using PriraVik.Rating.BusinessObjects.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Message = PriraVik.Client.Infrastructure.Message;

using ShipmentType = PriraVik.Rating.BusinessObjects.Enums.ShipmentType;
using IDispatcher = PriraVik.Desktop.Rating.Utilities.IDispatcher;
using Weights = PriraVik.BusinessObjects.Weights;
namespace PriraVik.Desktop.Rating.ViewModels;
public partial class RatingViewModel : ViewModelBase, IRatingViewModel
{
    #region Rate Methods
    /// <summary>
    /// Rates the view model's Shipment through the rate provider's RateAll and merges successful
    /// replies into the caller's list before ProcessLTL shows them. The replies parameter must not
    /// be null, because the completion handler calls AddRange on it.
    /// </summary>
    void RateQuickQuote(List<ShipmentReply> replies, ShipmentType shipmentType)
    {
        List<ShipmentReply> tempReplies = new List<ShipmentReply>();
        // This GUID ties together the status dialog opened in GetBackgroundWorkerWithStatusWindow
        // and every StatusDialogCanceled published below; a different ID would leave the dialog
        // open.
        string processID = Guid.NewGuid().ToString();
        Shipment quickrateShipment = new Shipment();
        try 
        {
            ITransactionStore transactionService = _Container.Resolve<ITransactionStore>();
            // These provider checks return before the status dialog is opened, so they publish no
            // StatusDialogCanceled.
            if (transactionService == null)
            {
                DisplayProviderMissingMessage("Transaction Store");
                return;
            }
            IRate rateService = (IRate)transactionService.ResolveTransacationProvider(typeof(IRate));
            if (rateService == null)
            {
                DisplayProviderMissingMessage("Rate Service");
                return;
            }
            // From here on, every exit path must publish StatusDialogCanceled with processID: the
            // worker error path, the normal completion and the outer catch each do so.
            BackgroundWorker bw = GetBackgroundWorkerWithStatusWindow(processID, "Simple Rate", "Rating Simple Rate");
            bw.DoWork += new DoWorkEventHandler(
            delegate(object s, DoWorkEventArgs args)
            {

                //Need to have a minimum of one package
                if (Shipment.Packages.Count < 1)
                {
                    // The added default package has count 1 and weight 1. It is added to the view
                    // model's Shipment itself, so it stays after rating.
                    Shipment.Packages.Add(new PackageLite()
                    {
                        NumberOfPackages = 1,
                        Weight = 1
                    });
                }

                // The converted shipment depends on IsFSMSRateEngine, so the same screen data can
                // rate differently for the two engines.
                quickrateShipment = _Converter.ConvertShipmentLiteToShipment(Shipment, IsFSMSRateEngine);

                // The result is stored in the captured tempReplies, because DoWork cannot return
                // it directly to the completion handler.
                tempReplies = rateService.RateAll(quickrateShipment);
            });
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
            delegate(object s, RunWorkerCompletedEventArgs args)
            {
                // args.Error is set when DoWork threw. The message is shown, the full exception is
                // logged, and the dialog is closed before returning without touching replies.
                if (args.Error != null)
                {
                    Message errMessage = new Message
                    {
                        Title = "Simple Rate Error",
                        MessageContents = args.Error.Message
                    };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(errMessage);
                    _Logger.Log(args.Error.ToString(), "Rates", Priority.Low, 0, TraceEventType.Exception);
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                    return;
                }
                // noRatesFound stays true only if every reply is flagged Error, or if tempReplies
                // is empty. A single non-error reply is enough to treat the quote as successful.
                bool noRatesFound = true;
                string errorMessage = "";
                foreach (ShipmentReply r in tempReplies)
                {
                    if (r.Error)
                    {
                        foreach (PriraVik.BusinessObjects.Shipping.Message vMessage in r.Messages)
                        {
                            // Messages with these three codes are left out of the error text, so a
                            // reply carrying only those codes adds nothing to errorMessage.
                            if (vMessage.Code != "819" && vMessage.Code != "820" && vMessage.Code != "886")
                            {
                                errorMessage = errorMessage + vMessage.Text + Environment.NewLine;
                            }
                        }
                    }
                    else
                    {
                        noRatesFound = false;
                    }
                }
                // The replies are processed when at least one rate came back. They are also
                // processed when none did, if the type is LTL ground or domestic and a freight
                // class is selected. Example: ground with a class chosen and all replies in error
                // still goes to ProcessLTL, which can re-rate as LTL freight.
                if (!noRatesFound || (noRatesFound && (shipmentType == ShipmentType.LTLFreightGround || shipmentType == ShipmentType.LTLFreightDomestic) && ScreenInformation.SelectedLTLQuickQuoteFreightClass != LTLNMFCClassType.NONE))
                {
                    if (tempReplies != null && tempReplies.Count > 0)
                    {
                        replies.AddRange(tempReplies);
                    }
                    // ProcessLTL may replace the list through its own ref call, so its return
                    // value is assigned back. Only this local variable changes; the caller's
                    // reference does not.
                    replies = ProcessLTL(replies, shipmentType);
                }
                else if (noRatesFound)
                {
                    // The generic explanation is placed ahead of the collected provider messages,
                    // separated by a blank line.
                    errorMessage = "Rates were not returned for the shipment.  Please verify that the shipment submitted is a valid shipment containing all the information needed to rate." + Environment.NewLine + Environment.NewLine + errorMessage;
                    Message vMessage = new Message
                    {
                        Title = "Simple Rate Error",
                        MessageContents = errorMessage
                    };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(vMessage);
                }
                // Reached on both the success and the no-rates path, so the status dialog closes
                // in either case.
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
            });
            bw.RunWorkerAsync();
        }
        catch (Exception ex)
        {

            // Catches failures while resolving providers or setting up the worker. The title uses
            // the running method's name via reflection.
            Message vMessage = new Message
            {
                Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                MessageContents = ex.Message
            };
            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(vMessage);
            _Logger.Log(ex.ToString(), "Rates", Priority.Low, 0, TraceEventType.Exception);

            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
        }
    }


    /// <summary>
    /// Handles quick-quote replies by shipment type. LTL ground and LTL domestic either re-rate or
    /// show the popup. Any other type returns the list unchanged and shows nothing.
    /// </summary>
    List<ShipmentReply> ProcessLTL(List<ShipmentReply> replies, ShipmentType shipmentType)
    {
        switch (shipmentType)
        {
            case ShipmentType.LTLFreightGround:
                ICurrentSender currentSender = _Container.Resolve<ICurrentSender>();
                // Re-rating as LTL freight needs a resolved current sender with a sender record, a
                // chosen freight class, and the non-FSMS engine. If any of these is missing, the
                // replies go straight to handling charges and the popup.
                if (currentSender != null && currentSender.CurrentSender != null && ScreenInformation.SelectedLTLQuickQuoteFreightClass != LTLNMFCClassType.NONE && !IsFSMSRateEngine)
                {
                    // RateQuickQuoteLTLFreight starts a new asynchronous RateQuickQuote. Its
                    // results arrive later through that call, not through the list returned here.
                    RateQuickQuoteLTLFreight(replies);
                }
                else
                {
                    //If this is renderd for FSM no handling charge needs to be applied. this line will set the value to zero for all charges
                    if (IsFSMSRateEngine)
                    {
                        foreach (ShipmentReply r in replies)
                        {
                            r.Charges.NetCharge.TotalCustomerHandlingCharge = 0;
                            r.Charges.ListCharge.TotalCustomerHandlingCharge = 0;
                            r.Charges.MultiWeightCharge.TotalCustomerHandlingCharge = 0;
                            r.Charges.OneRateCharge.TotalCustomerHandlingCharge = 0;
                        }
                    }
                    // The handler is initialized with the current Shipment and profile items
                    // before the charges are calculated. CalculateHandlingCharge takes the list by
                    // ref and may replace it, so the popup and the return value both use the
                    // variable after the call.
                    _Handling.InitializeHandler(Shipment, _RatingProfileItems);
                    _Handling.CalculateHandlingCharge(ref replies, IsProfileHandlingchargeModified);
                    var dispatcher = _Container.Resolve<IDispatcher>();
                    // In the ground branch the popup is opened through the resolved dispatcher. In
                    // the domestic branch below it is called directly.
                    dispatcher.BeginInvoke(() =>
                    {
                        ShowRateAllPopupView(replies, true, IsFSMSRateEngine);
                    });
                }
                break;
            case ShipmentType.LTLFreightDomestic:
                //If this is renderd for FSM no handling charge needs to be applied. this line will set the value to zero for all charges
                if (IsFSMSRateEngine)
                {
                    foreach (ShipmentReply r in replies)
                    {
                        r.Charges.NetCharge.TotalCustomerHandlingCharge = 0;
                        r.Charges.ListCharge.TotalCustomerHandlingCharge = 0;
                        r.Charges.MultiWeightCharge.TotalCustomerHandlingCharge = 0;
                        r.Charges.OneRateCharge.TotalCustomerHandlingCharge = 0;
                    }
                }
                _Handling.InitializeHandler(Shipment, _RatingProfileItems);
                _Handling.CalculateHandlingCharge(ref replies, IsProfileHandlingchargeModified);
                ShowRateAllPopupView(replies, true, IsFSMSRateEngine);
                break;
        }

        return replies;
    }

    /// <summary>
    /// Turns the quick-quote shipment into an LTL freight request and rates it as
    /// LTLFreightDomestic. ProcessLTL then takes its domestic branch, which applies handling
    /// charges and opens the popup.
    /// </summary>
    void RateQuickQuoteLTLFreight(List<ShipmentReply> replies)
    {
        ICurrentSender currentSender = _Container.Resolve<ICurrentSender>();
        // The sender city defaults to the current sender's city. Only a "City, State" value on the
        // shipment, or a second entry in the screen's city/state list, overrides it.
        Shipment.Sender.City = currentSender.CurrentSender.City;
        if (Shipment.Sender.LTLCityState.Contains(","))
        {
            // The text before the first comma becomes the city and the text after it becomes the
            // state, both trimmed. Example: "Springfield, IL" gives City "Springfield" and State
            // "IL"; any third part is ignored.
            Shipment.Sender.City = Shipment.Sender.LTLCityState.Split(Convert.ToChar(","))[0].Trim();
            Shipment.Sender.State = Shipment.Sender.LTLCityState.Split(Convert.ToChar(","))[1].Trim();
        }
        else if (ScreenCollections.SenderCityState != null && ScreenCollections.SenderCityState.Count > 1)
        {
            // Only the second entry of the list is used, so the list must contain more than one
            // entry, and that entry must contain a comma or indexing [1] throws.
            Shipment.Sender.City = ScreenCollections.SenderCityState[1].Split(Convert.ToChar(","))[0].Trim();
            Shipment.Sender.State = ScreenCollections.SenderCityState[1].Split(Convert.ToChar(","))[1].Trim();
        }
        // The recipient city is not preset here, so with neither source available it keeps
        // whatever value the shipment already had.
        if (Shipment.Recipient.LTLCityState.Contains(","))
        {
            Shipment.Recipient.City = Shipment.Recipient.LTLCityState.Split(Convert.ToChar(","))[0].Trim();
            Shipment.Recipient.State = Shipment.Recipient.LTLCityState.Split(Convert.ToChar(","))[1].Trim();
        }
        else if (ScreenCollections.RecipientCityState != null && ScreenCollections.RecipientCityState.Count > 1)
        {
            Shipment.Recipient.City = ScreenCollections.RecipientCityState[1].Split(Convert.ToChar(","))[0].Trim();
            Shipment.Recipient.State = ScreenCollections.RecipientCityState[1].Split(Convert.ToChar(","))[1].Trim();
        }

        Shipment.LTLFreight.BillingAddress = MapLTLBillingAddress.LTLBillingAddress(currentSender);
        Shipment.LTLFreight.LTLFreightPayorRoleType = ScreenInformation.SelectedFreightPayorRoleType;
        Shipment.LTLFreight.LTLPaymentType = ScreenInformation.SelectedLTLPaymentType;
        // The screen totals become one line item of pallet packaging with actual weight, holding
        // the total package count as handling units and the selected freight class.
        LTLLineItem lineItem = new LTLLineItem()
        {
            Packaging = LTLPackaging.PAL,
            NumberOfHandlingUnits = ScreenInformation.TotalNumberOfPackages,
            NMFCClass = ScreenInformation.SelectedLTLQuickQuoteFreightClass,
            Weight = Convert.ToDouble(ScreenInformation.TotalActualWeight),
            WeightType = WeightType.ACTUAL
        };
        // The line item is appended to the existing LTLLineItems rather than replacing them.
        Shipment.LTLFreight.LTLLineItems.Add(lineItem);
        // This is the second rating pass. Its replies go into the same list object that was passed
        // to this method.
        RateQuickQuote(replies, ShipmentType.LTLFreightDomestic);
    }

    /// <summary>
    /// Shows a postal-code error for the sender or the recipient. The matching city/state selector
    /// is hidden only when the FSQ tab is not selected.
    /// </summary>
    void CityStatePairNotFound(bool IsSender)
    {
        if (IsSender)
        {

            Message vMessage = new Message
            {
                Title = "Sender Postal Code Error",
                MessageContents = "City/State pairs were not returned. Please validate that the postal code is serviced. \nYou must enter city/state pair."
            };
            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(vMessage);
            if (!TabFSQSelected)
            {
                SenderCityStateVisible = false;
            }
        }
        else
        {
            Message vMessage = new Message
            {
                Title = "Recipient Postal Code Error",
                MessageContents = "City/State pairs were not returned. Please validate that the postal code is serviced. \nYou must enter city/state pair."
            };
            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(vMessage);
            if (!TabFSQSelected)
            {
                RecipientCityStateVisible = false;
            }
        }
    }

    #region FSQ
    /// <summary>
    /// Fills Shipment from the spot-quote screen fields, with sender and recipient countries, zips
    /// and a single package, in the form BuildFSQRateRequest expects.
    /// </summary>
    private void GetFSQShipment()
    {
        ICurrentSender currentSender = _Container.Resolve<ICurrentSender>();
        Shipment.Sender.AccountNumber = currentSender.CurrentSender.AccountNumber;
        Shipment.Sender.Country = ScreenInformation.SelectedFSQSenderCountry.Code;
        Shipment.Recipient.Country = ScreenInformation.SelectedFSQRecipientCountry.Code;
        // The account number and default city come from the current sender, so a current sender
        // must be resolvable before this runs.
        Shipment.Sender.City = currentSender.CurrentSender.City;

        if (!string.IsNullOrWhiteSpace(ScreenInformation.SenderLTLCityState) && ScreenInformation.SenderLTLCityState.Contains(","))
        {
            // A "City, State" entry is split at the first comma, and LTLCityState is written back
            // in normalized form. Example: " Austin ,TX" becomes City "Austin", State "TX" and
            // LTLCityState "Austin, TX".
            Shipment.Sender.City = ScreenInformation.SenderLTLCityState.Split(Convert.ToChar(","))[0].Trim();
            Shipment.Sender.State = ScreenInformation.SenderLTLCityState.Split(Convert.ToChar(","))[1].Trim();
            Shipment.Sender.LTLCityState = Shipment.Sender.City + ", " + Shipment.Sender.State;
        }
        if (!string.IsNullOrWhiteSpace(ScreenInformation.RecipientLTLCityState) && ScreenInformation.RecipientLTLCityState.Contains(","))
        {
            Shipment.Recipient.City = ScreenInformation.RecipientLTLCityState.Split(Convert.ToChar(","))[0].Trim();
            Shipment.Recipient.State = ScreenInformation.RecipientLTLCityState.Split(Convert.ToChar(","))[1].Trim();
            Shipment.Recipient.LTLCityState = Shipment.Recipient.City + ", " + Shipment.Recipient.State;
        }
        Shipment.Sender.Zip = ScreenInformation.SenderZip;
        Shipment.Recipient.Zip = ScreenInformation.RecipientZip;
        // Any existing packages are cleared so that Packages[0], which BuildFSQRateRequest reads,
        // is the package built from the screen's length and weight.
        Shipment.Packages.Clear();
        PackageLite vPackage = new PackageLite();
        vPackage.Length = ScreenInformation.Length;
        vPackage.Weight = Convert.ToDouble(ScreenInformation.Weight);
        Shipment.Packages.Add(vPackage);
    }

    /// <summary>
    /// Sends the spot-quote request on a background worker and passes the request and reply to a
    /// popup view model, which is opened through OpenPopupWindow.
    /// </summary>
    void RateFSQShipment()
    {
        string processID = Guid.NewGuid().ToString();
        try 
        {
            ITransactionStore transactionService = _Container.Resolve<ITransactionStore>();
            if (transactionService == null)
            {
                DisplayProviderMissingMessage("Transaction Store");
                return;
            }
            IRateFreightSpotQuote quoteService = (IRateFreightSpotQuote)transactionService.ResolveTransacationProvider(typeof(IRateFreightSpotQuote));
            if (quoteService == null)
            {
                DisplayProviderMissingMessage("Freight Spot Quote");
                return;
            }
            LORLEBEXRateRequest req = new LORLEBEXRateRequest();
            LORLEBEXRateReply reply = new LORLEBEXRateReply();
            // The request is built on the calling thread before the worker starts. Failures here,
            // such as an empty Packages list, reach the outer catch after the status dialog has
            // been opened for nothing yet; that catch still closes it by processID.
            BuildFSQRateRequest(req);
            BackgroundWorker bw = GetBackgroundWorkerWithStatusWindow(processID, "LORLEBEX Rating", "Rating Shipment");
            bw.DoWork += new DoWorkEventHandler(
            delegate(object s, DoWorkEventArgs args)
            {
                // The rate call receives the container, logger and event aggregator. The returned
                // reply replaces the empty placeholder captured by the completion handler.
                reply = quoteService.Rate(req, _Container, _Logger, _EventAggregator);
            });
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
            delegate(object s, RunWorkerCompletedEventArgs args)
            {
                if (args.Error != null)
                {
                    Message errMessage = new Message
                    {
                        Title = "Error- LORLEBEXRatingViewModel.RateShipment",
                        MessageContents = args.Error.Message
                    };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(errMessage);
                    _Logger.Log(args.Error.ToString(), "Rates", Priority.Low, 0, TraceEventType.Exception);
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                    return;
                }
                // The popup view model is resolved from the container and filled with the reply
                // messages, the request and the full reply before OpenPopupWindow is published.
                LORLEBEXSpotQuotePopupViewModel popupViewModel = _Container.Resolve<LORLEBEXSpotQuotePopupViewModel>();
                popupViewModel.LORLEBEXMessages = reply.Message;
                popupViewModel.Shipment = req;
                popupViewModel.Reply = reply;
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popupViewModel);
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
            });
            bw.RunWorkerAsync();
        }
        catch (Exception ex)
        {
            Message vMessage = new Message
            {
                Title = "Error- LORLEBEXRatingViewModel.RateShipment",
                MessageContents = ex.Message
            };
            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(vMessage);
            _Logger.Log(ex.ToString(), "Rates", Priority.Low, 0, TraceEventType.Exception);
            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
        }
    }

    /// <summary>
    /// Copies Shipment into the spot-quote request. It then picks the account to bill, adds the
    /// enabled optional services, and chooses the API key and gateway.
    /// </summary>
    void BuildFSQRateRequest(LORLEBEXRateRequest req)
    {
        req.Sender = new Address();
        req.Sender.City = Shipment.Sender.City;
        req.Sender.State = Shipment.Sender.State;
        // A US sender zip longer than five characters is cut to its first five. Example:
        // "38118-1234" becomes "38118". Other countries, and the recipient zip, only have spaces
        // removed, so "K1A 0B1" becomes "K1A0B1".
        if (ScreenInformation.SelectedFSQSenderCountry.Code == "US" && Shipment.Sender.Zip != string.Empty && Shipment.Sender.Zip.Length > 5)
        {
            string postalCode = Shipment.Sender.Zip.Trim();
            req.Sender.PostalCode = postalCode.Substring(0, 5);
        }
        else
        {
            req.Sender.PostalCode = Shipment.Sender.Zip.Replace(" ", "");
        }

        req.Recipient = new Address();
        req.Recipient.City = Shipment.Recipient.City;
        req.Recipient.State = Shipment.Recipient.State;
        req.Recipient.PostalCode = Shipment.Recipient.Zip.Replace(" ", "");
        // Only the first package is sent as length and weight; GetFSQShipment leaves exactly one.
        req.Length = Shipment.Packages[0].Length;
        req.Weight = new Weights();
        req.Weight.Weight = Shipment.Packages[0].Weight;

        //Check for pair in the profile and select that account number on the request so the user doesn't have to
        if (!string.IsNullOrWhiteSpace(ScreenInformation.LTLAccountNumber))
        {
            req.ClientID = _ShellProductCode + " LTL# " + ScreenInformation.LTLAccountNumber;
            req.AccountNumber = ScreenInformation.LTLAccountNumber;
        }
        else
        {
            // The loop does not break, so when several entries match, the last one in the list
            // wins.
            foreach (var sender in SenderAccountList.Where(x => x.LTLAccountNumber != string.Empty && x.PostalCode == ScreenInformation.SenderZip))
            {
                req.ClientID = _ShellProductCode + " LTL# " + sender.LTLAccountNumber;
                req.AccountNumber = sender.LTLAccountNumber;
            }
            if (string.IsNullOrWhiteSpace(req.AccountNumber))
            {
                // The break keeps the first non-empty LTL account found.
                foreach (var sender in SenderAccountList.Where(x => x.LTLAccountNumber != string.Empty))
                {
                    req.ClientID = _ShellProductCode + " LTL# " + sender.LTLAccountNumber;
                    req.AccountNumber = sender.LTLAccountNumber;
                    break;
                }
                if (string.IsNullOrWhiteSpace(req.AccountNumber))
                {
                    req.ClientID = _ShellProductCode + " Corp# " + Shipment.Sender.AccountNumber;
                    req.AccountNumber = Shipment.Sender.AccountNumber;
                }
            }
        }

        if (FreightSpotQuoteOptionalServices != null && FreightSpotQuoteOptionalServices.Count > 0)
        {
            // Only services flagged IsEnabled are added, in list order. The request's
            // OptionalServices list must already exist, since it is not created here.
            foreach (FSQOptionalService optService in FreightSpotQuoteOptionalServices.Where(k => k.IsEnabled).ToList())
            {
                req.OptionalServices.Add(optService.SpecialServiceType);
            }
        }
        // With settings disabled, the default key and gateway are used. With settings enabled,
        // FSQTestEnvironment picks the pair, and "Select" or any unlisted value falls back to the
        // same default pair.
        if (FSQSettingsEnabled == false)
        {
            req.APIKey = @"<FSQ_API_KEY>";
            req.GateWay = @"https://quote-gateway.example/RatingAPIService/v2?wsdl";
        }
        else
        {
            switch (FSQTestEnvironment)
            {
                case "Select":
                    req.APIKey = @"<FSQ_API_KEY>";
                    req.GateWay = @"https://quote-gateway.example/RatingAPIService/v2?wsdl";
                    break;
                case "L2_Testing":
                    req.APIKey = @"<FSQ_API_KEY>";
                    req.GateWay = @"https://quote-gateway-l2.example/RatingAPIService/v2?wsdl";
                    break;
                case "L3_Testing":
                    req.APIKey = @"<FSQ_L3_API_KEY>";
                    req.GateWay = @"https://quote-gateway-l3.example/RatingAPIService/v2?wsdl";
                    break;
                case "L6_Testing":
                    req.APIKey = @"<FSQ_L6_API_KEY>";
                    req.GateWay = @"https://quote-gateway-l6.example/RatingAPIService/v2?wsdl";
                    break;
                default:
                    req.APIKey = @"<FSQ_API_KEY>";
                    req.GateWay = @"https://quote-gateway.example/RatingAPIService/v2?wsdl";
                    break;
            }
        }
    }
    #endregion


    /// <summary>
    /// The order matters: the handler is initialized with the current Shipment, then Shipment is
    /// replaced by the handler's result, and only then are the shipment type settings applied.
    /// </summary>
    void ApplyHandlingAndShipmentTypeSettings()
    {
        _Handling.InitializeHandler(Shipment, _RatingProfileItems);
        Shipment = _Handling.DetermineHandlingChargeSettings();
        DetermineShipmentTypeSettings();
    }

    /// <summary>
    /// The name is used in both title and text. Example: "Rate Service" gives the title "Rate
    /// Service Missing".
    /// </summary>
    void DisplayProviderMissingMessage(string providerName)
    {
        Message vMessage = new Message
        {
            Title = providerName + " Missing",
            MessageContents = "The " + providerName + " is missing, please verify the module is in the framework."
        };
        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(vMessage);
    }

    /// <summary>
    /// Opens the status dialog as a side effect, with user cancel disabled. The caller must close
    /// it by publishing StatusDialogCanceled with the same processID.
    /// </summary>
    BackgroundWorker GetBackgroundWorkerWithStatusWindow(string processID, string message, string title)
    {
        var bw = new BackgroundWorker();
        bw.WorkerReportsProgress = true;
        bw.WorkerSupportsCancellation = true;
        OpenStatusEvent openStatusDialog = new OpenStatusEvent
        {
            AllowCancel = false,
            JobGUID = processID,
            Message = message,
            Title = title
        };
        _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openStatusDialog);
        return bw;
    }
    #endregion

    #region Commands
    public ICommand AddressBookCommand
    {
        get
        {
            // The command is created on first access and cached, so every later get returns the
            // same instance.
            if (_AddressBookCommand == null)
            {
                _AddressBookCommand = new RelayCommand(param =>
                {
                    // The address book panel replaces the integration panel before the search form
                    // is requested.
                    AddressBookVisible = true;
                    IntegrationVisible = false;
                    CurrentAddressIntegrationName = _AddressBookName;
                    // The module and rating-screen GUIDs identify which screen the address book
                    // search belongs to.
                    var payLoad = new AddressBookSearchFormPayload
                    {
                        ModuleGUID = _ModuleGUID,
                        ScreenID = _RatingScreenGUID
                    };
                    _EventAggregator.GetEvent<AddressBookDisplaySearchForm>().Publish(payLoad);
                }, param =>
                {
                    // CanExecute always returns true, so the command is never disabled.
                    return true;
                });
            }

            return _AddressBookCommand;
        }
    }
    #endregion
}
