/*
 * Supplies the rating screen's commands and the LTL capacity-load checks that work out whether
 * packages overflow a trailer's floor length. Each command property builds its RelayCommand on
 * first read and caches it in a backing field, so every binding gets the same instance. The
 * sender/recipient swap and both country lookups run on a BackgroundWorker, and their results or
 * cleanup are applied in the completion handler. Quoting rebuilds the shipment from the screen,
 * validates it, adds packages and then picks a rating call by rating type and service type. Errors
 * are shown through DisplayMessageEvent and written to the logger under the Rates category.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Controls;
using PriraVik.Desktop.Integration.Wizard.RatingInteraction;
using PriraVik.Desktop.Rating.BusinessDelegate;
using PriraVik.Desktop.Rating.Models;
using PriraVik.Desktop.Rating.Parser;
using PriraVik.Desktop.Rating.Quote;
using PriraVik.Desktop.Rating.Utilities;
using PriraVik.Rating.BusinessObjects.Enums;
using PriraVik.Rating.BusinessObjects.Models;
using PriraVik.Rating.BusinessObjects.BusinessRules;
using Unity;
using Microsoft.Practices.Prism.Events;
using xmlns.priravik.com.track.v16;
using PriraVik.Services.Quote;
using PriraVik.Rating.BusinessObjects.RatingService;
using PriraVik.BusinessObjects;

using ViewModelBase = PriraVik.Client.Infrastructure.ViewModelBase;
using Message = PriraVik.Client.Infrastructure.Message;
namespace PriraVik.Desktop.Rating.ViewModels
{
    public partial class RatingViewModel : ViewModelBase, IRatingViewModel
    {
        #region ICommand

        /// <summary>
        /// Swaps the sender and recipient country, ZIP, LTL city/state, city name and international
        /// city visibility, while a status dialog that cannot be cancelled is shown for the
        /// duration.
        /// </summary>
        public ICommand SwitchSenderRecipientCommand
        {
            get
            {
                // The command is built only on the first read, so the lambda and the handlers it
                // wires up are set once for the view model's lifetime.
                if (_SwitchSenderRecipientCommand == null)
                {
                    _SwitchSenderRecipientCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            string tempRecCountry;
                            string tempRecZip;
                            string tempRecCity;
                            string tempRecLTLCityState;
                            bool tempIntlCityVisible;

                            // A fresh GUID links the status dialog opened here to the
                            // StatusDialogCanceled event published when the worker finishes, so
                            // only this job's dialog is closed.
                            string processID = Guid.NewGuid().ToString();
                            OpenStatusEvent showEvent = new OpenStatusEvent
                            {
                                AllowCancel = false,
                                JobGUID = processID,
                                Message = "Switching Sender and Recipient",
                                Title = "Switch"

                            };
                            // The dialog opens before the worker starts, so it is up for the whole
                            // swap and is only closed from the completion handler.
                            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(showEvent);

                            BackgroundWorker backgroundWorker = new BackgroundWorker();
                            backgroundWorker.WorkerReportsProgress = true;
                            backgroundWorker.WorkerSupportsCancellation = false;
                            // Both switch city fields are blanked before the swap, so a swap that
                            // skips the city step leaves them empty rather than holding values
                            // from an earlier swap.
                            SwitchSenderCity = "";
                            SwitchRecipientCity = "";

                            // Order matters here: the recipient values must be copied into the
                            // temps before the sender values overwrite them, and the sender side
                            // is filled from the temps last.
                            backgroundWorker.DoWork += (s, args) =>
                            {
                                if (ScreenInformation != null && ScreenInformation.SelectedSenderCountry != null)
                                {
                                    // These temps hold the recipient's original values; without
                                    // them the sender would receive the values just copied over
                                    // from itself.
                                    tempRecCountry = ScreenInformation.SelectedRecipientCountry.Code;
                                    tempRecZip = ScreenInformation.RecipientZip;
                                    tempRecCity = Shipment.Recipient.CityName;
                                    tempRecLTLCityState = ScreenInformation.RecipientLTLCityState;
                                    tempIntlCityVisible = IntlRecipientCityVisible;
                                    // The recipient side now takes the sender's country, ZIP and
                                    // LTL city/state; the city name is copied only when Shipment
                                    // and both parties exist.
                                    SetRecipientCountry(ScreenInformation.SelectedSenderCountry.Code, false);
                                    ScreenInformation.RecipientZip = ScreenInformation.SenderZip;
                                    ScreenInformation.RecipientLTLCityState = ScreenInformation.SenderLTLCityState;
                                    if (Shipment != null && Shipment.Sender != null && Shipment.Recipient != null)
                                    {
                                        Shipment.Recipient.CityName = Shipment.Sender.CityName;
                                        SwitchRecipientCity = Shipment.Sender.CityName;
                                        // The recipient's international city field ends up with
                                        // the same visibility as the sender's, and later the
                                        // sender's gets the recipient's saved visibility.
                                        if (IntlSenderCityVisible)
                                        {
                                            IntlRecipientCityVisible = true;
                                        }
                                        else
                                        {

                                            IntlRecipientCityVisible = false;
                                        }
                                    }
                                    // After a swap, any selected address code and integration ID
                                    // are blanked, so neither stays attached to the swapped
                                    // addresses.
                                    if (!String.IsNullOrWhiteSpace(SelectedAddressCode))
                                    {
                                        SelectedAddressCode = string.Empty;
                                    }
                                    if (!String.IsNullOrWhiteSpace(IntegrationID))
                                    {
                                        IntegrationID = string.Empty;
                                    }
                                    // This second half writes the saved recipient values into the
                                    // sender fields; SenderZip and SenderLTLCityState are set even
                                    // when Shipment or its parties are null, but the city name is
                                    // not.
                                    if (ScreenInformation != null && ScreenInformation.SelectedRecipientCountry.Code != null)
                                    {
                                        SetSenderCountry(tempRecCountry, false);
                                        ScreenInformation.SenderZip = tempRecZip;
                                        ScreenInformation.SenderLTLCityState = tempRecLTLCityState;
                                        if (Shipment != null && Shipment.Sender != null && Shipment.Recipient != null)
                                        {
                                            Shipment.Sender.CityName = tempRecCity;
                                            SwitchSenderCity = tempRecCity;
                                            if (tempIntlCityVisible)
                                            {
                                                IntlSenderCityVisible = true;
                                            }
                                            else
                                            {

                                                IntlSenderCityVisible = false;
                                            }
                                        }
                                    }
                                }
                            };

                            // BackgroundWorker raises this after DoWork ends, whether or not
                            // DoWork threw, so the status dialog is closed in both cases;
                            // args.Error is not inspected.
                            backgroundWorker.RunWorkerCompleted += (s, args) =>
                            {
                                StatusCancel cancel = new StatusCancel();
                                cancel.JobGUID = processID;
                                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(cancel);
                            };

                            // The try/catch around this covers only setup; an exception thrown
                            // inside DoWork is captured by BackgroundWorker and never reaches the
                            // catch below.
                            backgroundWorker.RunWorkerAsync();
                        }
                        catch (Exception ex)
                        {
                            // Setup errors are shown to the user with the exception text and
                            // logged with the full exception, including the stack trace.
                            Message message = new Message()
                            {
                                Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                                MessageContents = ex.Message
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            _Logger.Log(ex.ToString(), LogCategory.Rates, Priority.Normal, 0, TraceEventType.Error);
                        }
                    }, param => true);

                }

                return _SwitchSenderRecipientCommand;
            }
        }

        /// <summary>
        /// Launches the address book display search form event. 
        /// </summary>
        public ICommand AddressBookCommandSender
        {
            get
            {
                if (_AddressBookCommandSender == null)
                {
                    _AddressBookCommandSender = new RelayCommand(param =>
                    {
                        // Shows the address book panel and hides the integration panel, then asks
                        // for the search form with this module's GUID and the sender screen GUID,
                        // so the search is tied to the sender side.
                        AddressBookVisible = true;
                        IntegrationVisible = false;
                        CurrentAddressIntegrationName = _AddressBookName;

                        AddressBookSearchFormPayload searchFormPayload = new AddressBookSearchFormPayload();
                        searchFormPayload.ModuleGUID = _ModuleGUID;
                        searchFormPayload.ScreenID = _RatingSenderScreenGUID;
                        _EventAggregator.GetEvent<AddressBookDisplaySearchForm>().Publish(searchFormPayload);

                    }, param => true);

                }

                return _AddressBookCommandSender;
            }
        }
        public ICommand IntegrationAddressBookCommand
        {
            get
            {
                if (_IntegrationAddressBookCommand == null)
                {
                    _IntegrationAddressBookCommand = new RelayCommand(param =>
                    {
                        // Switches between the address book and integration views; if the current
                        // name matches neither, nothing changes.
                        if (CurrentAddressIntegrationName == _AddressBookName)
                        {
                            AddressBookVisible = false;
                            IntegrationVisible = true;
                            CurrentAddressIntegrationName = _IntegrationName;
                        }
                        else if (CurrentAddressIntegrationName == _IntegrationName)
                        {
                            IntegrationVisible = false;
                            AddressBookVisible = true;
                            CurrentAddressIntegrationName = _AddressBookName;
                        }
                    }, param => true);
                }

                return _IntegrationAddressBookCommand;
            }
        }

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // Clearing is delegated to ClearRatingScreen; any exception it throws
                            // is shown and logged rather than passed to the binding.
                            ClearRatingScreen();
                        }
                        catch (Exception ex)
                        {
                            Message message = new Message()
                            {
                                Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                                MessageContents = ex.Message
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);

                            _Logger.Log(ex.ToString(), LogCategory.Rates, Priority.Normal, 0, TraceEventType.Error);
                        }
                    }, param => true);
                }

                return _ClearCommand;
            }
        }

        public ICommand RecipientCountryCommand
        {
            get
            {
                if (_RecipientCountryCommand == null)
                {
                    _RecipientCountryCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            BackgroundWorker backgroundWorker = new BackgroundWorker();
                            backgroundWorker.WorkerReportsProgress = true;
                            backgroundWorker.WorkerSupportsCancellation = false;

                            // The lookup starts out marked as cancelled, so if FindCountry throws
                            // on the worker thread the completion handler sees a cancelled lookup
                            // and leaves the recipient country unchanged.
                            CountryLookupInformation lookup = new CountryLookupInformation();
                            lookup.Canceled = true;
                            backgroundWorker.DoWork += (s, args) =>
                            {
                                
                                // The country lookup service is resolved from the container on
                                // each run and called on the worker thread.
                                ICountryLookupService service = this._Container.Resolve<ICountryLookupService>();
                                lookup = service.FindCountry();
                            };

                            backgroundWorker.RunWorkerCompleted += (s, args) =>
                            {
                                // The recipient country is set only when the lookup returned a
                                // result the user did not cancel; a null result is ignored as
                                // well.
                                if (lookup != null && !lookup.Canceled)
                                {
                                    SetRecipientCountry(lookup.CountryCode, false);
                                }
                            };
                            backgroundWorker.RunWorkerAsync();
                        }
                        catch (Exception ex)
                        {
                            Message message = new Message()
                            {
                                Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                                MessageContents = ex.Message
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);

                            _Logger.Log(ex.ToString(), LogCategory.Rates, Priority.Normal, 0, TraceEventType.Error);

                        }

                    }
                , param => true);
                }

                return _RecipientCountryCommand;
            }
        }
        public ICommand SenderCountryCommand
        {
            get
            {
                if (_SenderCountryCommand == null)
                {
                    _SenderCountryCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            BackgroundWorker backgroundWorker = new BackgroundWorker();
                            backgroundWorker.WorkerReportsProgress = true;
                            backgroundWorker.WorkerSupportsCancellation = false;

                            // Mirrors the recipient lookup: the placeholder is marked cancelled so
                            // a failed or cancelled FindCountry leaves the sender country as it
                            // was.
                            CountryLookupInformation lookup = new CountryLookupInformation();
                            lookup.Canceled = true;
                            backgroundWorker.DoWork += (s, args) =>
                            {

                                ICountryLookupService service = this._Container.Resolve<ICountryLookupService>();
                                lookup = service.FindCountry();
                            };

                            backgroundWorker.RunWorkerCompleted += (s, args) =>
                            {
                                if (lookup != null && !lookup.Canceled)
                                {
                                    // The chosen code is applied in the completion handler, after
                                    // the lookup has finished.
                                    SetSenderCountry(lookup.CountryCode, false);
                                }
                            };
                            backgroundWorker.RunWorkerAsync();
                        }
                        catch (Exception ex)
                        {
                            Message message = new Message()
                            {
                                Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                                MessageContents = ex.Message
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);

                            _Logger.Log(ex.ToString(), LogCategory.Rates, Priority.Normal, 0, TraceEventType.Error);

                        }
                    }, param => true);
                }
                return _SenderCountryCommand;
            }
        }
        public ICommand QuoteCommand
        {
            get
            {
                if (_QuoteCommand == null)
                {
                    // The one-argument RelayCommand wraps TestExecution, which passes control to
                    // QuoteCommandExecute.
                    _QuoteCommand = new RelayCommand(new Action<object>(this.TestExecution));
                }

                return _QuoteCommand;
            }
        }

        /// <summary>
        /// Starts QuoteCommandExecute with a null argument without awaiting it; that method catches
        /// and reports its own exceptions.
        /// </summary>
        private void TestExecution(object obj)
        {
            QuoteCommandExecute(null);

        }

        /// <summary>
        /// Resolves the freight capacity popup view model from the container and fills in its
        /// warning, contact and confirmation texts, with CalledFrom set to "Rate".
        /// </summary>
        private FreightCapacityMessagePopupViewModel DetermineCapacityConfirmation()
        {
            FreightCapacityMessagePopupViewModel popupViewModel = this._Container.Resolve<FreightCapacityMessagePopupViewModel>();
            popupViewModel.CapacityWarningMessage = "This shipment could be subject to Capacity Load charges, increasing the cost of your shipment, and therefore cannot be rated at this time.";
            popupViewModel.CapacityContactMessage = "If you have questions, please contact our Truckload Management Services Team at 1.800.555.0100.";
            popupViewModel.CapacityConfirmMessage = "This LTL freight shipment doesn’t exceed 15 linear feet and complies with the Capacity Load Rule as stated in the PriraVik Freight 100-T Rules Tariff.";
            popupViewModel.CalledFrom = "Rate";
            return popupViewModel;
        }

        /// <summary>
        /// Returns true when the NumberOfPackages values across all package rows add up to five or
        /// more; a null or empty Packages gives false.
        /// </summary>
        private bool DisplayCapacityLoadMessage()
        {
            int totalPiecesCount = 0;
            bool isCapacityLoad = false;
            if (Packages != null && Packages.Count > 0)
            {
                foreach (RatingPackage package in Packages)
                {
                    totalPiecesCount = totalPiecesCount + package.NumberOfPackages;
                }
                // For example, rows with 2 and 3 pieces total 5 and return true, while rows with 1
                // and 3 total 4 and return false.
                if (totalPiecesCount >= 5)
                {
                    isCapacityLoad = true;
                }
            }
            return isCapacityLoad;
        }

        /// <summary>
        /// Runs a quote: prunes package rows, rebuilds the shipment from the screen, validates it,
        /// adds packages, then awaits the rating call chosen by rating type and service type.
        /// </summary>
        public async Task QuoteCommandExecute(object obj)
        {
            try
            {
                var asdf = this.Shipment.WeightType;
                // When there is more than one row, rows with a non-positive piece count or weight
                // are removed. The matches are copied with ToList first so the collection is not
                // changed while it is being enumerated. If every row is invalid, all of them are
                // removed; a single row is never pruned.
                if (Packages != null && Packages.Count > 1)
                {
                    foreach (var pkg in Packages.Where(x => x.NumberOfPackages <= 0 || x.Weight <= 0).ToList())
                    {
                        Packages.Remove(pkg);
                    }
                }


                ShipmentLiteBuilder shipmentLiteBuilder = new ShipmentLiteBuilder(this._Container);
                ShipmentLite shipmentLite = this.Shipment;
                // The alternate LTL billing address, when one is set, is placed on the shipment
                // before the builder runs, so GetShipment works on a shipment that already carries
                // it.
                if(_AlternateLTLBillingAddress != null)
                {
                    shipmentLite.LTLFreight.AlternateBillingAddress = _AlternateLTLBillingAddress;
                }
                // The builder fills the shipment by ref from the screen information, the special
                // services and the IsFSMSRateEngine flag, and the result is stored back into
                // Shipment.
                shipmentLiteBuilder.GetShipment(ref shipmentLite, this.ScreenInformation, this.ShipmentSpecialServices, IsFSMSRateEngine);
                Shipment = shipmentLite;

                //Bug_696852 changes start
                string shipmentValidationResponse = ValidateShipment();
                

                // A non-empty validation string stops the quote here, before packages are added or
                // any rating call is made, and shows the text under the title "Rate Error".
                if (shipmentValidationResponse.Length > 0)
                {
                    Message = new Message()
                    {
                        Title = "Rate Error",
                        MessageContents = shipmentValidationResponse
                    };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                    return;
                }
                //Bug_696852 changes end


                shipmentLiteBuilder.AddPackages(ref shipmentLite, this.ScreenInformation, this.Packages);
                Shipment = shipmentLite;

                // Time_In_Transit and QuickQuote take priority; otherwise an AllServices service
                // type rates with true and every other service type rates with false.
                if (this.ScreenInformation.SelectedRatingType == RatingType.Time_In_Transit)
                {
                    await this.TimeInTransitPackage();
                }
                else if (this.ScreenInformation.SelectedRatingType == RatingType.QuickQuote)
                {
                    await this.QuickQuote();
                }
                else if (Shipment.ServiceType == ServiceType.AllServices)
                {
                    await this.RateShipment(true); // FSUS      
                }
                else
                {
                    await this.RateShipment(false);
                }

                // After a transit-time or quick quote, the package rows are cleared, while a full
                // rating keeps them.
                if (this.ScreenInformation.SelectedRatingType == RatingType.Time_In_Transit || this.ScreenInformation.SelectedRatingType == RatingType.QuickQuote)
                {
                    this.Packages.Clear();
                }
            }
            
            catch (Exception generalException)
            {
                // Exceptions from any step, including the awaited rating calls, end up here, are
                // shown with the exception text and are logged.
                Message = new Message()
                {
                    Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                    MessageContents = generalException.Message
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                _Logger.Log(generalException.ToString(), LogCategory.Rates, Priority.Normal, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Returns true when the packages, laid out on a floor, would exceed the primary length
        /// limit. Each package becomes a capacity item, turned so its length is never shorter than
        /// its width. If the plain sum of lengths is within the limit, it returns false at once.
        /// Otherwise the items are sorted widest first and handed to AlignLTLSideBySide. An empty
        /// Packages list gives false.
        /// </summary>
        private bool DetermineQuoteOrCapacity()
        {
            bool isLargestPlusTotalPrimaryOverLimit = false;
            LTLCapacityItems = new List<LTLFreightCapacity>();
            //**turn pkg info into Capacity Load Items
            foreach (RatingPackage item in Packages)
            {
                LTLFreightCapacity itemCapacity = new LTLFreightCapacity();
                itemCapacity.MeasurementType = item.Dimensions.MeasurementType;
                // Dimensions and weight are converted to whole numbers, and every later comparison
                // works on these integer values.
                itemCapacity.Length = Convert.ToInt32(item.Dimensions.Length);
                itemCapacity.Width = Convert.ToInt32(item.Dimensions.Width);
                itemCapacity.Height = Convert.ToInt32(item.Dimensions.Height);
                itemCapacity.Weight = Convert.ToInt32(item.Weight);

                //**swap length and width to full largest pkg math (60" x 96")
                if (itemCapacity.Width > itemCapacity.Length)
                {
                    // Swapping makes Length the longer side, so Width is what the 60 in / 152 cm
                    // side-by-side check compares. For example, 40 x 48 becomes Length 48, Width
                    // 40.
                    int temp = itemCapacity.Length;
                    itemCapacity.Length = itemCapacity.Width;
                    itemCapacity.Width = temp;
                }

                //** add items to Capacity Load object
                LTLCapacityItems.Add(itemCapacity);

            }
            // A quick first pass: if every item placed end to end stays within 180 in or 457 cm,
            // no pairing can go over that limit, so the method returns false here.
            if (!AddLengths(LTLCapacityItems))
            {
                return isLargestPlusTotalPrimaryOverLimit;
            }

            //**Add side by side to Length of Largest Pkg
            //*customer request to load largest pkgs first
            var sortedList = LTLCapacityItems.OrderByDescending(x => x.Width);

            // Sorting widest first is what AlignLTLSideBySide expects: items that are too wide to
            // pair come first, and narrower ones pair up after them.
            LTLCapacityItems = sortedList.ToList();

            //** checks to see if total lengths of primary are over allowed amount
            isLargestPlusTotalPrimaryOverLimit = AlignLTLSideBySide(LTLCapacityItems);
            return isLargestPlusTotalPrimaryOverLimit;
        }

        /// <summary>
        /// Builds the primary row of handling units and tests it against the limits. Items at least
        /// 60 in (or 152 cm) wide take the full row width alone and are marked with MatchPalletID
        /// -1. Narrower items pair side by side, so only the first item of each pair adds its
        /// length to the row. The row first goes through AddLengths; if that does not exceed the
        /// limit, SecondCapacityTest adds the longest item's length and compares the result to the
        /// second limit.
        /// </summary>
        private bool AlignLTLSideBySide(List<LTLFreightCapacity> capacityItems)
        {
            bool isLargestPlusTotalPrimaryOverLimit = false;
            try
            {
                //** update logic to check for any item that would not fit common practice (pkg.witdth < 60 added sideByside)
                int handlingUnitID = 0;
                // Each entry is one position in the primary row; HandlingUnitID starts at 1 and
                // goes up by one per item, so an ID of zero never appears.
                List<LTLAlignmentCheck> alignedList = new List<LTLAlignmentCheck>();

                // Items whose MeasurementType is neither IN nor CM are skipped and add nothing to
                // the row.
                for (int i = 0; i < capacityItems.Count; i++)
                {
                    //*This is how I check for Hu1 and Hu2: to be used with stacking logic (HU6)
                    //**RECORDID is what I use to compare the adjacent pkgs
                    handlingUnitID++;
                    //** check each Measurment type of items
                    if (capacityItems[i].MeasurementType == DimensionMeasurementType.IN)
                    {
                        //**check for items that will not fit regular pallet placement
                        if (capacityItems[i].Width >= 60)
                        {
                            //** we want these in all cases for calculation purposes
                            //** lengths of these are added to primary only
                            alignedList.Add(
                                new LTLAlignmentCheck()
                                {
                                    HandlingUnitID = handlingUnitID,
                                    Length = capacityItems[i].Length,
                                    MatchPalletID = -1,
                                    MeasurementType = capacityItems[i].MeasurementType
                                });
                        }
                        //**standard check for items over the first instance, primary length is added if not over 48
                        else if (i != 0)
                        {
                            //** get count of alignement items every pass to keep the IF loop below up to date
                            int alignElements = alignedList.Count();

                            // A narrow item joins the previous entry when that entry is still
                            // unpaired (MatchPalletID 0) and takes no length of its own. Otherwise
                            // it starts a new entry. For example, narrow items with lengths 48, 40
                            // and 40 give entries 48 (paired with unit 2) and 40, a row of 88. An
                            // entry marked -1 is never paired.
                            if (alignedList[alignElements - 1].HandlingUnitID != 0 && alignedList[alignElements - 1].MatchPalletID == 0)
                            {
                                alignedList[alignElements - 1].MatchPalletID = handlingUnitID;
                            }
                            else
                            {
                                // A new entry starts unpaired, so the next narrow item can fit
                                // beside it.
                                alignedList.Add(
                                    new LTLAlignmentCheck()
                                    {
                                        HandlingUnitID = handlingUnitID,
                                        Length = capacityItems[i].Length,
                                        MatchPalletID = 0, //** we check against this
                                        MeasurementType = capacityItems[i].MeasurementType
                                    });

                            }
                        }

                        //**First item in list always count primary, so we have this case
                        else
                        {
                            // The first item always starts the row; whether it is marked -1 or
                            // left unpaired depends only on its width.
                            alignedList.Add(
                                    new LTLAlignmentCheck()
                                    {
                                        HandlingUnitID = handlingUnitID,
                                        Length = capacityItems[i].Length,
                                        MatchPalletID = 0, //** we check against this
                                        MeasurementType = capacityItems[i].MeasurementType
                                    });

                        }


                    }

                    else if (capacityItems[i].MeasurementType == DimensionMeasurementType.CM)
                    {
                        //**check for items that will not fit regular pallet placement
                        if (capacityItems[i].Width >= 152)
                        {
                            //** we want these in all cases for calculation purposes
                            //** lengths of these are added to primary only
                            alignedList.Add(
                                new LTLAlignmentCheck()
                                {
                                    HandlingUnitID = handlingUnitID,
                                    Length = capacityItems[i].Length,
                                    MatchPalletID = -1,
                                    MeasurementType = capacityItems[i].MeasurementType
                                });
                        }
                        //**standard check for items over the first instance, primary length is added if not over 48
                        else if (i != 0)
                        {
                            //** get count of alignement items every pass to keep the IF loop below up to date
                            int alignElements = alignedList.Count();

                            // The CM branch follows the same pairing rule as IN, with a width
                            // limit of 152.
                            if (alignedList[alignElements - 1].HandlingUnitID != 0 && alignedList[alignElements - 1].MatchPalletID == 0)
                            {
                                alignedList[alignElements - 1].MatchPalletID = handlingUnitID;
                            }
                            else
                            {
                                alignedList.Add(
                                    new LTLAlignmentCheck()
                                    {
                                        HandlingUnitID = handlingUnitID,
                                        Length = capacityItems[i].Length,
                                        MatchPalletID = 0, //** we check against this
                                        MeasurementType = capacityItems[i].MeasurementType
                                    });

                            }
                        }

                        //**First item in list always count primary, so we have this case
                        else
                        {
                            alignedList.Add(
                                    new LTLAlignmentCheck()
                                    {
                                        HandlingUnitID = handlingUnitID,
                                        Length = capacityItems[i].Length,
                                        MatchPalletID = 0, //** we check against this
                                        MeasurementType = capacityItems[i].MeasurementType
                                    });

                        }
                    }
                }


                //** check first entry of items in primary
                //** this update the first test
                if (AddLengths(alignedList))
                {
                    isLargestPlusTotalPrimaryOverLimit = true;
                }
                ///** if the first test did not trip the capacity warning
                ///** check secondary rule of total primary + look abouve length
                else
                {
                    // This second test runs only when the row itself is within 180 in / 457 cm, so
                    // the flag passed in is always false here and is returned unchanged unless the
                    // second limit is exceeded.
                    isLargestPlusTotalPrimaryOverLimit = SecondCapacityTest(capacityItems, isLargestPlusTotalPrimaryOverLimit, alignedList);
                }


                return isLargestPlusTotalPrimaryOverLimit;
            }
            catch (Exception generalException)
            {
                // An exception in the pairing or the tests is shown and logged, and the method
                // returns false. For example, when no item is IN or CM the row is empty and
                // SecondCapacityTest's index into it throws, which ends up here.
                Message = new Message()
                {
                    Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                    MessageContents = generalException.Message
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                _Logger.Log(generalException.ToString(), LogCategory.Rates, Priority.Normal, 0, TraceEventType.Error);
                return isLargestPlusTotalPrimaryOverLimit;
            }
        }

        /// <summary>
        /// Adds the longest item's length to the total primary row length and compares the sum with
        /// 336 for inches or 853 for centimetres. The unit is taken from the first row entry, and
        /// the flag passed in is returned if neither limit is crossed.
        /// </summary>
        private static bool SecondCapacityTest(List<LTLFreightCapacity> capacityItems, bool isLargestPlusTotalPrimaryOverLimit, List<LTLAlignmentCheck> alignedList)
        {
            // The maximum is taken over all capacity items, including ones that were paired and
            // added nothing to the row total.
            int largestPkgLength = capacityItems.Max(x => x.Length);

            int totalPrimaryLength = alignedList.Sum(x => x.Length);

            if (alignedList[0] != null && alignedList[0].MeasurementType == DimensionMeasurementType.IN)
            {
                //**we add the largest length, if after the first avaiable cylinder in the pallet, to the primary could kick the pkgs over the limit
                if (totalPrimaryLength + largestPkgLength > 336)
                {
                    isLargestPlusTotalPrimaryOverLimit = true;
                }
            }

            else if (alignedList[0] != null && alignedList[0].MeasurementType == DimensionMeasurementType.CM)
            {
                //**we add the largest length, if after the first avaiable cylinder in the pallet, to the primary could kick the pkgs over the limit
                if (totalPrimaryLength + largestPkgLength > 853)
                {
                    isLargestPlusTotalPrimaryOverLimit = true;
                }
            }

            return isLargestPlusTotalPrimaryOverLimit;
        }

        /// <summary>
        /// Sums the lengths of the row entries and returns true when the sum is over 180 for inches
        /// or over 457 for centimetres. The unit is taken from the last entry, and an empty list
        /// sums to 0 under the IN default, giving false.
        /// </summary>
        private bool AddLengths(List<LTLAlignmentCheck> alignedItems)
        {
            bool isLargestPlusTotalPrimaryOverLimit = false;
            int totalPrimaryLength = 0;
            DimensionMeasurementType dimensionType = DimensionMeasurementType.IN;
            //** check first entry of items in primary
            //** overall primary cannot be longer then 15 feet which is 180 in.  457cm
            foreach (LTLAlignmentCheck item in alignedItems)
            {
                totalPrimaryLength = totalPrimaryLength + item.Length;
                dimensionType = item.MeasurementType;
            }
            // For example, entries of 96 and 96 inches sum to 192, which is over 180, so this
            // returns true; 96 and 48 sum to 144 and return false.
            if (dimensionType == DimensionMeasurementType.IN && totalPrimaryLength > 180)
            {
                isLargestPlusTotalPrimaryOverLimit = true;
            }
            else if (dimensionType == DimensionMeasurementType.CM && totalPrimaryLength > 457)
            {
                isLargestPlusTotalPrimaryOverLimit = true;
            }
            return isLargestPlusTotalPrimaryOverLimit;
        }
        /// <summary>
        /// Same sum and limits as the overload above, applied to the unpaired capacity items for
        /// the early check in DetermineQuoteOrCapacity; the unit again comes from the last item.
        /// </summary>
        private bool AddLengths(List<LTLFreightCapacity> alignedItems)
        {
            bool isLargestPlusTotalPrimaryOverLimit = false;
            int totalPrimaryLength = 0;
            DimensionMeasurementType dimensionType = DimensionMeasurementType.IN;
            //** check first entry of items in primary
            //** overall primary cannot be longer then 15 feet which is 180 in.  457cm
            foreach (LTLFreightCapacity item in alignedItems)
            {
                totalPrimaryLength = totalPrimaryLength + item.Length;
                dimensionType = item.MeasurementType;
            }
            if (dimensionType == DimensionMeasurementType.IN && totalPrimaryLength > 180)
            {
                isLargestPlusTotalPrimaryOverLimit = true;
            }
            else if (dimensionType == DimensionMeasurementType.CM && totalPrimaryLength > 457)
            {
                isLargestPlusTotalPrimaryOverLimit = true;
            }
            return isLargestPlusTotalPrimaryOverLimit;
        }

        /// <summary>
        /// Runs the FSQ quote: if the EULA has not been accepted, it opens the acceptance popup and
        /// stops, so the user has to run the command again afterwards.
        /// </summary>
        public ICommand QuoteFSQCommand
        {
            get
            {
                if (_QuoteFSQCommand == null)
                {
                    _QuoteFSQCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            if (!GetEULAStatus())
                            {
                                AcceptEULAPopupViewModel acceptEULAPopupViewModel = this._Container.Resolve<AcceptEULAPopupViewModel>();
                                this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(acceptEULAPopupViewModel);
                            }
                            else
                            {
                                // GetFSQShipment runs before validation, so ValidateShipment
                                // checks the shipment it has just built.
                                GetFSQShipment();
                                //Bug_696852 changes start
                                string shipmentValidationResponse = ValidateShipment();

                                // A non-empty validation result is shown under "Rate Error", and
                                // RateFSQShipment is not called.
                                if (shipmentValidationResponse.Length > 0)
                                {
                                    Message message = new Message()
                                    {
                                        Title = "Rate Error",
                                        MessageContents = shipmentValidationResponse
                                    };
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                    return;
                                }
                                //Bug_696852 changes end
                                RateFSQShipment();
                            }

                        }

                        catch (Exception generalException)
                        {
                            // Errors are reported under a fixed title naming this command, then
                            // logged with the full exception.
                            Message message = new Message()
                            {
                                Title = "Error- RatingViewModel.QuoteFSQCommand",
                                MessageContents = generalException.Message
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            _Logger.Log(generalException.ToString(), LogCategory.Rates, Priority.Normal, 0, TraceEventType.Error);
                        }
                    }, param => true);
                }

                return _QuoteFSQCommand;
            }
        }

        /// <summary>
        /// Removes the package row passed as the parameter and recalculates totals, but only while
        /// more than one row exists, so this command never removes the last row.
        /// </summary>
        public ICommand PackageDeleteCommand
        {
            get
            {
                if (_PackageDeleteCommand == null)
                {
                    _PackageDeleteCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // Parameters that are not a RatingPackage are ignored without any
                            // message.
                            if (param != null && param is PriraVik.Desktop.Rating.Models.RatingPackage)
                            {
                                RatingPackage ratingPackage = (RatingPackage)param;
                                if (Packages.Count > 1)
                                {
                                    Packages.Remove(ratingPackage);
                                    // Totals are recalculated right after the removal, so they
                                    // match the remaining rows.
                                    CalculateTotals();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Message message = new Message()
                            {
                                Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                                MessageContents = ex.Message
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);

                            _Logger.Log(ex.ToString(), LogCategory.Rates, Priority.Normal, 0, TraceEventType.Error);
                        }
                    }, param => true);
                }

                return _PackageDeleteCommand;
            }
        }
        #endregion
    }
}
