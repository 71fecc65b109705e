/*
 * Runs the main view model's shipping actions: shipping one shipment, shipping a group shipment to
 * many receivers, rating, looking up depot routing, and editing or deleting packages. The commands
 * below are created on first access and call ShipShipment, ShipGroupShipment, NewShipmentProcess
 * or RateShipment. Each ship path first fires a link-integration "before" event, and a false
 * answer cancels it and turns the ship buttons back on. The work runs off the calling thread
 * through a BackgroundWorker or Task.Run. The paths share Shipment, PELVAVIOShipment, NewPackage,
 * GroupShipmentErrors, PrintFromShipForm and FromHistory, and a group shipment reuses ShipShipment
 * once per receiver, waiting on _GroupShipmentComplete between receivers.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Resources = PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;

using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Threading;
using System.Reflection;

using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.Collections.ObjectModel;

using System.Windows.Documents;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    public partial class MainViewModel : ViewModelBase, IMainViewModel, PELVAVIO.Shipping.BusinessObjects.Services.IBatchHelper
    {
        private void ShipGroupShipment()
        {
            // A new error list for each group run, so the completion handler only reports errors
            // from this run.
            GroupShipmentErrors = new List<string>();

            try
            {
                // Runs before the snapshots below are cloned, so anything it adds to the current
                // shipment is part of both copies.
                AddNewPackage(false);

                // Two clones are taken: pelvavioShipment is only validated, while shipment is the
                // working copy whose Recipient is overwritten for each receiver in the worker.
                var pelvavioShipment = PELVAVIOShipment.CloneObject();
                var shipment = Shipment.CloneObject();

                // The validator checks a single Receiver, so the first group receiver stands in
                // for it on the validation copy; an empty list leaves Receiver as it was.
                if (pelvavioShipment.GroupShipment.ReceiverList.Count > 0)
                    pelvavioShipment.Receiver = pelvavioShipment.GroupShipment.ReceiverList[0].CloneObject();


                BusinessObjects.ValidationResponse shipmentValidation = _ShipmentValidation.Validate(pelvavioShipment);

                // Only messages of type Error stop the run; warnings alone let it continue, and a
                // null response counts as passing.
                if (shipmentValidation != null &&
                    shipmentValidation.Messages.Count(k => k.Type == BusinessObjects.MessageType.Error) > 0)
                {
                    _Commands.DisplayMessage(Resources.Resources.Error, shipmentValidation.FormattedMessages);
                    EnableDisableShipButtons(true);
                    return;
                }


                // The integration receives the working clone under the key "Object", and a false
                // return stops the group shipment before any worker starts.
                var data = new Dictionary<string, object>();
                data.Add("Object", shipment);
                bool proceed = _LinkIntegration.FireBeforeEvent(data, "PELVAVIO_BEFORE_GROUP_SHIPMENT");

                if (!proceed)
                {
                    Log("Group Shipment Cancel", Priority.Medium);
                    EnableDisableShipButtons(true);
                    return;
                }

                // Progress reporting is switched on but not used here; cancellation is off, so
                // once started the loop runs over every receiver.
                var _worker = new BackgroundWorker();
                _worker.WorkerReportsProgress = true;
                _worker.WorkerSupportsCancellation = false;

                _worker.DoWork += (s, args) =>
                {
                    // A 14-digit timestamp (month, day, year, hour, minute, second) shared by
                    // every shipment in this run, set once before the loop.
                    shipment.GroupShipment.GroupID = DateTime.Now.ToString("MMddyyyyHHmmss");

                    List<BusinessObjects.Address> receivers = new List<BusinessObjects.Address>();

                    // OrderBy is a stable sort, so receivers with equal keys keep their list
                    // order; any other sort type keeps the original list order.
                    switch (GroupSortType)
                    {
                        case BusinessObjects.GroupShipSortType.Company:
                            receivers = shipment.GroupShipment.ReceiverList.OrderBy(k => k.CompanyName).ToList();
                            break;
                        case BusinessObjects.GroupShipSortType.City:
                            receivers = shipment.GroupShipment.ReceiverList.OrderBy(k => k.City).ToList();
                            break;
                        case BusinessObjects.GroupShipSortType.PostalCode:
                            receivers = shipment.GroupShipment.ReceiverList.OrderBy(k => k.PostalCode).ToList();
                            break;
                        case BusinessObjects.GroupShipSortType.Country:
                            receivers = shipment.GroupShipment.ReceiverList.OrderBy(k => k.Country).ToList();
                            break;
                        default:
                            receivers = shipment.GroupShipment.ReceiverList.ToList();
                            break;
                    }


                    // Each pass ships one receiver and waits for it to finish before moving on,
                    // because ShipShipment returns as soon as it has queued its own task.
                    for (int i = 0; i < receivers.Count; i++)
                    {
                        // A fresh Address copy, so later changes to the shipment's recipient do
                        // not reach the entry in the receiver list.
                        shipment.Recipient = new BusinessObjects.Address(receivers[i]);


                        // When the receiver pays, that receiver's own account number is billed;
                        // otherwise the account number from the form stays.
                        if (shipment.PaymentType == BusinessObjects.Enums.PaymentTypes.RECIEVER)
                        {
                            shipment.AccountNumber = receivers[i].AccountNumber;
                        }
                            

                        // Shown to the user as a 1-based count, e.g. the third receiver (i = 2)
                        // shows ": 3".
                        var message = Resources.Resources.ProcessingGroupShipment + Environment.NewLine + Resources.Resources.ReceiverNumber + ": "
                            + (i + 1).ToString();

                        UpdateNotificationArea(message, "", 14, System.Windows.Media.Colors.Purple);

                        // The flag is reset before the ship call starts, so a completion left over
                        // from the previous receiver cannot end this wait early.
                        _GroupShipmentComplete = false;
                        // ShipShipment reads the Shipment property, so a clone of the working copy
                        // is assigned for each receiver; later edits to the working copy do not
                        // change a shipment that is already in progress.
                        Shipment = shipment.CloneObject();
                        ShipShipment(true);

                        // Polls every 25 ms and adds 20 per pass, so the wait stops after 1001
                        // passes (waitCount 20020 > 20000), roughly 25 seconds of sleep.
                        var waitCount = 0;
                        while (!_GroupShipmentComplete)
                        {
                            System.Threading.Thread.Sleep(25);
                            waitCount += 20;
                            if (waitCount > 20000)
                            {
                                var errorMsg = MethodBase.GetCurrentMethod().Name;
                                _Logger.Log(errorMsg + Environment.NewLine + Resources.Resources.ErrorProcessingGroupShipment, "PELVAVIO Shipping", Priority.High, 0, TraceEventType.Error);
                                _Commands.DisplayMessage(Resources.Resources.Error, Resources.Resources.ErrorProcessingGroupShipment);
                                // On timeout the status for this group's UniqueID is closed and
                                // the break leaves only the wait, so the loop goes on to the next
                                // receiver.
                                CloseStatus(pelvavioShipment.UniqueID);
                                break;
                            }
                        }

                    }

                    // Runs after every receiver has been tried, whether or not any of them timed
                    // out.
                    Clear(true, true);
                    UpdateNotificationArea("", "");
                };

                _worker.RunWorkerCompleted += (s, args) =>
                {
                    // Errors are joined with no separator, so each entry needs its own line break
                    // to stay readable.
                    if (GroupShipmentErrors.Count > 0)
                    {
                        var msg = "";
                        foreach (var err in GroupShipmentErrors)
                        {
                            msg += err;
                        }
                        _Commands.DisplayMessage(Resources.Resources.Error, msg);
                    }

                    var postData = new Dictionary<string, object>();
                    postData.Add("Object", shipment);
                    // The after event gets the working clone itself, whose Recipient still holds
                    // the last receiver shipped.
                    _LinkIntegration.FireAfterEvent(shipment, "PELVAVIO_AFTER_GROUP_SHIPMENT");
                };
                _worker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                var errorMsg = MethodBase.GetCurrentMethod().Name;
                _Logger.Log(errorMsg + Environment.NewLine + ex.Message, "PELVAVIO Shipping", Priority.High, 0, TraceEventType.Error);
                _Commands.DisplayMessage(Resources.Resources.Error, ex.Message);
                EnableDisableShipButtons(true);
            }
        }

        /// <summary>
        /// Ships the current Shipment on a thread-pool task and reports the shipper's messages
        /// afterwards; printAll is passed through as the third shipper parameter.
        /// </summary>
        private void ShipShipment(bool printAll = false)
        {
            LogPerformance("Start ShipShipment");
            // The printer is resolved on the calling thread before the task starts, and the task
            // uses that printer.
            var p = _Container.Resolve<PELVAVIO.Shipping.BusinessObjects.Services.IPrinters>();
            var printer = p.GetPrinter();

            var shipment = new BusinessObjects.Shipment();
            Exception asyncex = null;
            ShipperMessages returnMessages = null;
            var canContinue = true;

            AddNewPackage(false);

            var active = PELVAVIOShipment;

            // The integration sees PELVAVIOShipment, while the shipper below gets the Shipment
            // property, so both must describe the same shipment when this runs.
            var integrationProceed = _LinkIntegration.FireBeforeEvent(active, "PELVAVIO_BEFORE_SHIPMENT_LEAVE_SCREEN");

            if (!integrationProceed)
            {
                Log("before shipment leave screen canceled by integration", Priority.Medium);
                EnableDisableShipButtons(true);
                return;
            }



            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                // The ledger check decides between calling the shipper and showing the check's
                // errors joined by new lines.
                LedgerControlResult noLedgerOnContinue = new LedgerControlResult();

                if (noLedgerOnContinue.NoLedgerControlRequired)
                {


                    if (canContinue)
                    {
                        var sh = _Container.Resolve<IShipper>();
                        MethodParameter mp = new MethodParameter();
                        MethodParameter mpPrinter = new MethodParameter();

                        // The list is positional: [0] holds an empty new Shipment plus the current
                        // Shipment as Parameter, [1] holds the printer, and [2] holds the printAll
                        // flag.
                        mp.Shipment = shipment;
                        mp.Parameter = Shipment;
                        mpPrinter.Printer = printer;

                        List<MethodParameter> list = new List<MethodParameter>();
                        list.Add(mp);
                        list.Add(mpPrinter);
                        list.Add(new MethodParameter { Parameter = printAll });

                        returnMessages = sh.Ship(list);
                    }
                }
                else
                {
                    _Commands.DisplayMessage(Resources.Resources.Error, String.Join(Environment.NewLine, noLedgerOnContinue.Errors));
                }
                }
                catch (Exception ex)
                {
                    // Every exception is captured here rather than thrown, so the task always runs
                    // to completion and the OnlyOnRanToCompletion continuation below always runs.
                    asyncex = ex;
                }


            }).ContinueWith(antecedent =>
            {
                // Any Error message shows the whole set under the error title; a set with no
                // errors but at least one message is shown as a plain message, and an empty set
                // shows nothing.
                if (returnMessages != null)
                {
                    if (returnMessages.Count(k => k.Type == BusinessObjects.MessageType.Error) > 0)
                    {
                        _Commands.DisplayMessage(Resources.Resources.Error, returnMessages.FormattedMessages);

                    }
                    else if (returnMessages.Count > 0)
                    {
                        _Commands.DisplayMessage(Resources.Resources.Message, returnMessages.FormattedMessages);
                    }
                }

                // The ship buttons are turned back on in this method only when the task threw; in
                // all other cases this method leaves them off.
                if (asyncex != null)
                {
                    var errorMsg = MethodBase.GetCurrentMethod().Name;
                    _Logger.Log(errorMsg + Environment.NewLine + asyncex.Message, "PELVAVIO Shipping", Priority.High, 0, TraceEventType.Error);
                    _Commands.DisplayMessage(Resources.Resources.Error, asyncex.Message);
                    EnableDisableShipButtons(true);
                }

            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Asks the user about an invoice value that does not match the customs total. Returns true
        /// when the user answers Cancel, which means the shipment goes back for editing.
        /// </summary>
        private async Task<bool> ContinueInvoiceValueEdit()
        {
            // Exceptions from the dialog are kept here and logged in the continuation instead of
            // reaching the caller.
            Exception exOutput = null;
            bool edit = true;


            // Starts as Yes, so if the dialog throws before answering, the check counts as not
            // cancelled and edit becomes false.
            PriraVik.Client.Infrastructure.Services.DialogBoxStatus status = DialogBoxStatus.Yes;

            await System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    var dialogService = _Container.Resolve<DialogBoxService>();
                    var diaServiceArgs = new PriraVik.Client.Infrastructure.Services.DialogBox()
                    {
                        Title = Resources.Resources.InvoiceValueError,
                        Message = Resources.Resources.InvoiceValueNotEqual + Environment.NewLine + Resources.Resources.InvoiceValueNotEqual2
                    };

                    // Only Save and Cancel are offered; any answer other than Cancel lets shipping
                    // continue.
                    diaServiceArgs.Buttons = new DisplayedMessageButtons();
                    diaServiceArgs.Buttons.Save = true;
                    diaServiceArgs.Buttons.Cancel = true;

                    status = dialogService.Show(diaServiceArgs);
                }
                catch (Exception ex)
                {
                    exOutput = ex;
                }

            }).ContinueWith(antecedent =>
            {
                if (status == DialogBoxStatus.Cancel)
                {
                    edit = true;
                    // A shipment opened from history is cleared when the user answers Cancel, unless
                    // it is being printed from the ship form.
                    if (FromHistory && !PrintFromShipForm)
                        Clear(true, true);
                }
                else
                    edit = false;


                if (exOutput != null)
                {
                    var errorMsg = MethodBase.GetCurrentMethod().Name;
                    _Logger.Log(errorMsg + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.High, 0, TraceEventType.Error);
                }

            }, System.Threading.Tasks.TaskContinuationOptions.OnlyOnRanToCompletion);

            // Awaiting the continuation task means edit has already been set by the time it is
            // returned.
            return edit;

        }

        /// <summary>
        /// The stored settings user name and password are applied again on every read, so changes
        /// to those settings reach the next rating call.
        /// </summary>
        public BusinessObjects.Providers.ITNTPricingAPIManager RateService
        {
            get
            {
                _RateService.SetUserName(Rating_UserNameFromSettings);
                _RateService.SetPassword(Rating_PasswordFromSettings);
                return _RateService;
            }
        }

        /// <summary>
        /// Rates PELVAVIOShipment and shows the result in a popup; it does nothing at all when no
        /// current sender can be resolved.
        /// </summary>
        public void RateShipment()
        {
            BusinessObjects.Models.RateReply rates = new BusinessObjects.Models.RateReply();
            var errorID = System.Guid.NewGuid().ToString();
            var currentSender = base.Container.Resolve<ICurrentSender>();

            try
            {
                if (currentSender != null)
                {
                    AddNewPackage(false);

                    // The same validation as shipping, so a shipment that could not be shipped is
                    // not rated either.
                    BusinessObjects.ValidationResponse shipmentValidation = _ShipmentValidation.Validate(PELVAVIOShipment);

                    if (shipmentValidation != null &&
                        shipmentValidation.Messages.Count(k => k.Type == BusinessObjects.MessageType.Error) > 0)
                    {
                        var errorMsg = MethodBase.GetCurrentMethod().Name;
                        _Commands.DisplayMessage(Resources.Resources.Error, shipmentValidation.FormattedMessages);
                        return;
                    }

                    PELVAVIO.Shipping.ShippingProvider.Services.Rate Rate = new PELVAVIO.Shipping.ShippingProvider.Services.Rate(_EventAggregator, base.Container, this._Logger);
                    rates = Rate.RateShipment(PELVAVIOShipment);


                    // A popup is shown only when the reply has no error flag and has rates; either
                    // failure shows the same generic rating error.
                    if (!rates.Error && rates.Rates != null)
                    {
                        var pelvavioRateViewModel = _Container.Resolve<PELVAVIORatePopupViewModel>();
                        pelvavioRateViewModel.ShipmentCharge = rates.Rates.ShipmentRate.ToString();
                        pelvavioRateViewModel.VATCharge = rates.Rates.VATCharge.ToString();
                        pelvavioRateViewModel.TotalShipmentRate = rates.Rates.TotalShipmentRate.ToString();
                        pelvavioRateViewModel.EstimatedDeliveryDate = rates.Rates.EstimatedArrivalDate.ToString();
                        // The currency comes from the Shipment property's invoice value, not from
                        // the rating reply.
                        pelvavioRateViewModel.CurrencyType = Shipment.InvoiceValue.Currency.CurrencyAbbrev;
                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(pelvavioRateViewModel);
                    }
                    else
                    {
                        var errorMsg = MethodBase.GetCurrentMethod().Name;
                        _Logger.Log(errorMsg + Environment.NewLine + Resources.Resources.ErrorRatingShipment, "PELVAVIO Shipping", Priority.High, 0, TraceEventType.Error);
                        _Commands.DisplayMessage(Resources.Resources.Error, Resources.Resources.ErrorRatingShipment);
                    }

                }

            }
            catch (Exception ex)
            {
                var errorMsg = MethodBase.GetCurrentMethod().Name;
                _Logger.Log(errorMsg + Environment.NewLine + ex.Message, "PELVAVIO Shipping", Priority.High, 0, TraceEventType.Error);
                _Commands.DisplayMessage(Resources.Resources.Error, ex.Message);
            }
        }

        /// <summary>
        /// Bindable flag; setting it always raises PropertyChanged, even when the value does not
        /// change.
        /// </summary>
        public bool RatingEnabled
        {
            get { return _RatingEnabled; }
            set
            {
                _RatingEnabled = value;
                OnPropertyChanged("RatingEnabled");
            }
        }

        /// <summary>
        /// Bindable list; replacing it raises PropertyChanged, but items added to the same list do
        /// not.
        /// </summary>
        public List<String> ArticleDescriptions
        {
            get { return _ArticleDescriptions; }
            set
            {
                _ArticleDescriptions = value;
                OnPropertyChanged("ArticleDescriptions");
            }
        }

        /// <summary>
        /// Fills the origin depot code from the pickup address, or the sender when pickup is empty,
        /// and the destination code from the delivery address, or the receiver.
        /// </summary>
        public BusinessObjects.RoutingInfo GetPELVAVIORoutingInfo(BusinessObjects.Shipment pelvavio)
        {
            LogPerformance("Start Get Routing");
            BusinessObjects.RoutingInfo output = new BusinessObjects.RoutingInfo();

            try
            {
                CitySearchCriteria criteria = new CitySearchCriteria();

                if (!pelvavio.Pickup.IsEmpty)
                {
                    criteria.CityName = pelvavio.Pickup.City;
                    criteria.CountryCode = pelvavio.Pickup.Country;
                    criteria.PostalCode = pelvavio.Pickup.PostalCode;
                }
                else
                {
                    criteria.CityName = pelvavio.Sender.City;
                    criteria.CountryCode = pelvavio.Sender.Country;
                    criteria.PostalCode = pelvavio.Sender.PostalCode;
                }
                BusinessObjects.CityRouting cityRouting = GetCityRouting(criteria);

                // Only the origin depot code is taken from the origin city; its destination fields
                // are ignored.
                output.OriginAlphaCode = cityRouting.DomOriginDepotAlpha;


                criteria = new CitySearchCriteria();

                if (!pelvavio.Delivery.IsEmpty)
                {
                    criteria.CityName = pelvavio.Delivery.City;
                    criteria.CountryCode = pelvavio.Delivery.Country;
                    criteria.PostalCode = pelvavio.Delivery.PostalCode;
                }
                else
                {
                    criteria.CityName = pelvavio.Receiver.City;
                    criteria.CountryCode = pelvavio.Receiver.Country;
                    criteria.PostalCode = pelvavio.Receiver.PostalCode;
                }

                // Only the destination depot code is taken from the destination city.
                BusinessObjects.CityRouting cityDestinationRouting = GetCityRouting(criteria);

                output.DestinationAlphaCode = cityDestinationRouting.DomDestinationDepotAlpha;

            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown, so the caller gets whatever was filled before
                // the failure, e.g. an origin code with an empty destination code.
                string output2 = "Method: " + MethodBase.GetCurrentMethod().Name + Environment.NewLine + "Error" + Environment.NewLine;
                FormatException(ref output2, ex);
                Log(output2, Priority.Critical, TraceEventType.Warning);
            }

            LogPerformance("End Get Routing");

            return output;
        }

        /// <summary>
        /// Returns an empty CityRouting when there is no city service, no city matches, or no
        /// returned city has the same name.
        /// </summary>
        private BusinessObjects.CityRouting GetCityRouting(CitySearchCriteria criteria)
        {
            BusinessObjects.CityRouting cityRouting = new BusinessObjects.CityRouting();

            if (_CityService != null)
            {
                List<City> cities = _CityService.GetCities(criteria);

                if (cities.Count > 0)
                {
                    // The name is compared without regard to case, and the first matching city
                    // wins; cities the service returns under another name are ignored.
                    City selectedCity = cities.FirstOrDefault(k => k.CityName.ToUpper() == criteria.CityName.ToUpper());

                    if (selectedCity != null)
                    {
                        cityRouting.DomDestinationDepotAlpha = selectedCity.DomDestinationDepotAlpha;
                        cityRouting.DomDestinationDepotNumeric = selectedCity.DomDestinationDepotNumeric;
                        cityRouting.DomOriginDepotAlpha = selectedCity.DomOriginDepotAlpha;
                        cityRouting.DomOriginDepotNumeric = selectedCity.DomOriginDepotNumeric;
                    }
                }
            }
            return cityRouting;
        }
        /// <summary>
        /// Replaces the articles of the package whose UniqueID matches the payload with clones of
        /// the payload's articles, then recalculates all totals.
        /// </summary>
        void UpdatePackageCommodities(Events.UpdatePackageCommodityPayload p)
        {
            // A package already in the shipment is checked first; NewPackage is only updated when
            // no listed package has that ID.
            if (Shipment != null && Shipment.Packages != null &&
                Shipment.Packages.Count(k => k.UniqueID == p.PackageUniqueID) > 0)
            {
                var package = Shipment.Packages.FirstOrDefault(k => k.UniqueID == p.PackageUniqueID);

                package.Articles = new List<BusinessObjects.PELVAVIOArticle>();


                // Clones are stored, so later edits to the payload's articles do not change the
                // package.
                foreach (var commodity in p.Articles)
                {
                    package.Articles.Add(commodity.CloneObject());
                }
            }
            else if (Shipment != null && Shipment.Packages != null &&
                        NewPackage.UniqueID == p.PackageUniqueID)
            {
                // The pending NewPackage also adds its article descriptions to the shipment's
                // article contents.
                NewPackage.Articles = new List<BusinessObjects.PELVAVIOArticle>();

                foreach (var commodity in p.Articles)
                {
                    NewPackage.Articles.Add(commodity.CloneObject());
                }

                var articles = Shipment.ArticleContents;

                // Descriptions are trimmed and a null one counts as empty, so " Books " and
                // "Books" add a single "Books", and a null description adds "" once.
                if (NewPackage.Articles != null)
                {
                    foreach (var an in NewPackage.Articles)

                        if (!articles.Contains((an.Description ?? "").Trim()))
                            articles.Add((an.Description ?? "").Trim());
                }

            }
            // Runs on every path, even when no package matched the payload's ID.
            CalcShipmentTotals("ALL");
        }

        /// <summary>
        /// Removes the given package when a shipment and its package list exist; it does not
        /// recalculate totals itself.
        /// </summary>
        void DeletePackage(Models.GUIPackage p)
        {
            if (p != null &&
                Shipment != null && Shipment.Packages != null)
                Shipment.Packages.Remove(p);
        }

        ICommand _DeletePackageCommand;

        public ICommand DeletePackageCommand
        {
            get
            {
                if (_DeletePackageCommand == null)
                {
                    // Accepts either a GUIPackage or a package UniqueID string; any other
                    // parameter only recalculates totals.
                    _DeletePackageCommand = new RelayCommand
                    (
                        (param) => {
                            if (param != null &&
                                param is Models.GUIPackage)
                            {
                                DeletePackage(param as Models.GUIPackage);
                            }
                            else if (param != null && param is string)
                            {
                                var id = param as string;
                                if (Shipment != null && Shipment.Packages != null &&
                                    Shipment.Packages.Count(k => k.UniqueID == id) > 0)
                                {
                                    Models.GUIPackage p;

                                    p = Shipment.Packages.First(k => k.UniqueID == id);
                                    DeletePackage(p);

                                    // Only after a delete by ID is a fresh NewPackage with a new
                                    // box created, and only while fewer than 99 packages remain.
                                    if (Shipment.Packages.Count < 99)
                                    {
                                        NewPackage = new Models.GUIPackage();
                                        NewPackage.Box = null;
                                        NewPackage.NewPackage = true;
                                        NewPackage.Box = new BusinessObjects.Models.PELVAVIOBoxItem();
                                    }
                                }
                            }

                            CalcShipmentTotals("ALL");
                        },
                        (param) => true
                    );
                }
                return _DeletePackageCommand;
            }
        }


        ICommand _SaveCommand;

        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    // Created once and reused; it can always execute, and it turns the ship
                    // buttons off before saving.
                    _SaveCommand = new RelayCommand
                    (
                        (param) =>
                        {
                            EnableDisableShipButtons(false);
                            SaveShipment();
                        },
                        (param) => true
                    );
                }
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Builds processing information for the current or a given shipment, runs the shipping
        /// service and clears the form on success. It is async void, so callers cannot wait for it
        /// to finish.
        /// </summary>
        private async void NewShipmentProcess(bool printAll = true, Services.ProcessingInformation.ProcessingMethod processType = Services.ProcessingInformation.ProcessingMethod.Screen,
            BusinessObjects.Shipment existingShipment = null)
        {
            Services.ITNTShippingServiceAsync srv = new Services.PELVAVIOShippingServiceAsync(_Container);
            Services.IShipmentConsolidationService consolidation = new Services.ShipmentConsolidationService(_Container);
            Services.IPrintShipmentSelect docs = _Container.Resolve<Services.IPrintShipmentSelect>();

            AddNewPackage(false);

            Services.ProcessingInformation info = new Services.ProcessingInformation();

            var  pelvavio = PELVAVIOShipment;

            if (existingShipment != null)
                pelvavio = existingShipment;

            info.Shipment = pelvavio;
            info.ProcessType = processType;

            // A false answer from the integration cancels the shipment before any processing and
            // turns the buttons back on.
            var proceed = _LinkIntegration.FireBeforeEvent(pelvavio, "PELVAVIO_BEFORE_SHIPMENT_LEAVE_SCREEN");
            
            if(!proceed)
            {
                EnableDisableShipButtons(true);
                Log("before shipment leave screen canceled by integration", Priority.Medium);
                return;
            }

            // Commodity shipments under customs control whose invoice amount differs from the
            // customs total are confirmed by the user first; Cancel focuses the invoice value
            // field and stops.
            if (pelvavio.DocumentCommodityType == BusinessObjects.Enums.CommodityDocuments.Commodities &&
                Shipment.CustomsControlled && pelvavio.InvoiceValue.Amount != pelvavio.TotalCustomsValue)
            {
                //show popup and tie to user response
                if (ContinueInvoiceValueEdit().GetAwaiter().GetResult())
                {
                    ShipScreenFocusManager.InvoiceValue = true;
                    EnableDisableShipButtons(true);
                    return;
                }
                    
            }

            // Checked in this order: a shipment from history becomes a batch-from-hold, an enabled
            // group shipment carries the sort type, and otherwise printAll is kept; only the
            // consolidation branch also looks for a shipment to merge into.
            if (FromHistory)
                info.ProcessType = Services.ProcessingInformation.ProcessingMethod.BatchFromHold;
            else if (pelvavio.GroupShipment.Enabled)
            {
                info.GroupShipment = true;
                info.GroupSortOptions = GroupSortType;
            }
            else if (Consolidate)
            {
                var consolidate = await consolidation.CheckConsolidationAsync(pelvavio);

                // Item1 says whether a shipment to consolidate into was found, and Item2 is that
                // shipment.
                if (consolidate.Item1)
                {
                    info.ShipmentToConsolidateTo = consolidate.Item2;
                }

                info.PrintAll = printAll;
            }
            else
            {
                info.PrintAll = printAll;
            }

            EnableDisableShipButtons(false);
            info.Shipment.NormalizePackages();

            // The Open and Close status updates share the shipment's UniqueID, so the notification
            // opened here is the one closed after processing.
            _EventAggregator.GetEvent<Services.ShippingProviderStatusUpdate>().Publish(new Services.ShippingStatusUpdatePayload()
            {
                Message = Resources.Resources.PrintingShipment,
                Title = Resources.Resources.PrintingShipment,
                ProcessID = info.Shipment.UniqueID,
                NotificationArea = true,
                UpdateStatus = Services.ShippingStatusUpdatePayload.Status.Open
            });

            var results = await srv.ProcessShipmentAsync(info);

            _EventAggregator.GetEvent<Services.ShippingProviderStatusUpdate>().Publish(new Services.ShippingStatusUpdatePayload()
            {
                Message = "",
                Title = "",
                ProcessID = info.Shipment.UniqueID,
                NotificationArea = true,
                UpdateStatus = Services.ShippingStatusUpdatePayload.Status.Close
            });

            // The buttons are turned back on before the result is checked, so every outcome leaves
            // them on.
            _Commands.StatusDialogClose();
            EnableDisableShipButtons(true);

            //Display Error Messages
            if (results.CanceledByLinkIntegration)
                return;

            // A cancel by the integration shows nothing; a validation failure and a general error
            // both show ErrorMesssage, and only a successful run clears the form.
            if (results.ValidationFailed)
            {
                _Commands.DisplayMessage(Resources.Resources.Error, results.ErrorMesssage);
            }
            else if (results.Error)
            {
                _Commands.DisplayMessage(Resources.Resources.Error, results.ErrorMesssage);
            }
            else
            {
                Clear(true, true);
            }
        }

        /// <summary>
        /// Bindable flag that raises PropertyChanged on every set.
        /// </summary>
        public bool UseNewShippingService
        {
            get
            {
                return _UseNewShippingService;
            }
            set
            {
                _UseNewShippingService = value;
                OnPropertyChanged("UseNewShippingService");
            }
        }



        ICommand _ShipAllCommand;

        public ICommand ShipAllCommand
        {
            get
            {
                if (_ShipAllCommand == null)
                {
                    _ShipAllCommand = new RelayCommand
                    (
                        (param) =>
                        {
                            // Marks the shipment as printed from the ship form, which stops
                            // ContinueInvoiceValueEdit from clearing a history shipment when the
                            // user cancels.
                            PrintFromShipForm = true;
                            EnableDisableShipButtons(false);

                            BackgroundWorker _shipAllWorker = new BackgroundWorker();

                            _shipAllWorker.DoWork += (s, args) =>
                            {
                                // Processes the shipment with printAll true, unlike
                                // ShipSomeCommand, which passes false.
                                NewShipmentProcess(true);
                            };

                            _shipAllWorker.RunWorkerAsync();
                        },
                        (param) => true
                    );
                }
                return _ShipAllCommand;
            }
        }

        ICommand _ShipSomeCommand;

        public ICommand ShipSomeCommand
        {
            get
            {
                if (_ShipSomeCommand == null)
                {
                    _ShipSomeCommand = new RelayCommand
                    (
                        (param) =>
                        {
                            // Same as ShipAllCommand except that printAll is false.
                            PrintFromShipForm = true;
                            EnableDisableShipButtons(false);

                            BackgroundWorker _shipSomeWorker = new BackgroundWorker();

                            _shipSomeWorker.DoWork += (s, args) =>
                            {
                                NewShipmentProcess(false);
                            };

                            _shipSomeWorker.RunWorkerAsync();

                        },
                        (param) => true
                    );
                }
                return _ShipSomeCommand;
            }
        }


        ICommand _ShipCommand;
        public ICommand ShipCommand
        {
            get
            {
                if (_ShipCommand == null)
                {
                    _ShipCommand = new RelayCommand
                    (
                        (param) =>
                        {
                            EnableDisableShipButtons(false);
                            var printAll = false;

                            // A parameter of "ALL", in any case, sets printAll; anything else,
                            // including null, leaves it false.
                            if (param != null && param.ToString().ToUpper() == "ALL")
                                printAll = true;


                            // Group shipping with an empty receiver list ships nothing, and the
                            // buttons are turned back on.
                            if (Shipment.GroupShipment.Enabled)
                            {
                                if (Shipment.GroupShipment.ReceiverList.Count > 0)
                                    ShipGroupShipment();
                                else
                                    EnableDisableShipButtons(true);
                            }
                            else
                                ShipShipment(printAll);
                        },
                        (param) => true
                    );
                }
                return _ShipCommand;
            }
        }



        ICommand _RateCommand;
        public ICommand RateCommand
        {
            get
            {
                if (_RateCommand == null)
                {
                    // Created once; it runs RateShipment on the thread that invokes the command
                    // and can always execute.
                    _RateCommand = new RelayCommand
                    (
                        (param) =>
                        {
                            RateShipment();
                        },
                        (param) => true
                    );
                }
                return _RateCommand;
            }
        }
    }
}
