/*
 * Turns one batch row at a time into a submitted shipment or return. ProcessItem normalises a
 * Shipment (sender, printers, payment and package defaults, SmartPost, country and state codes,
 * references, ship date, optional city/state/zip check) and sends it to the IShippingEngine taken
 * from the transaction store. Returns input goes to ProcessReturn. Multi-package rows on a
 * provider whose ToString contains "WebServices" go through ProcessWSMPS or ProcessWSMPSReturn,
 * which send packages one by one and merge the replies. Failures publish SaveBatchShipmentEvent,
 * and for EPL/ZPL printers an error label is written and printed. The shared CurrentSender
 * property is set at the start of ProcessItem and read by GetSender, SetSender and the SmartPost
 * hub lookups, so it must be set before they run.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Shipping.Integration;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Package = PriraVik.BusinessObjects.Shipping.Package;
using Enums = PriraVik.BusinessObjects.Shipping.Enums;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// Keeps two pieces of state between items. The first is the file-printing service, resolved
    /// the first time an error label is printed and reused for later items. The second is
    /// CurrentSender, which ProcessItem overwrites at the start of every item before any helper
    /// reads it.
    /// </summary>
    public class ShippingBatchProvider : IIntegrationBatchable
    {
        /// <summary>
        /// Starts null and is filled from the container inside the error-label branch of
        /// ProcessItem. Once set, it is used for every later error label printed by this instance.
        /// </summary>
        private IFilePrinting _filePrintService;
        /// <summary>
        /// Set the Printer for the shipment from the users saved printer settings.
        /// </summary>
        /// <param name="shipment"></param>
        /// <param name="savedPrinter"></param>
        private void setPrinter(ref Shipment shipment, Printer savedPrinter)
        {
            // A null saved-printer set leaves all four printer slots of the shipment as they came
            // in. ProcessReturn and ProcessWSMPSReturn pass ba.Printers without a null check, so
            // they rely on this early exit.
            if (savedPrinter == null) return;


            // The saved label printer replaces the shipment's printer only when the shipment has
            // none, has one that is disabled, or has one with an empty UNC path. A usable printer
            // already on the row is kept as it is.
            if (shipment.PrinterSettings.LabelPrinter == null || !shipment.PrinterSettings.LabelPrinter.IsEnabled || shipment.PrinterSettings.LabelPrinter.PrinterUNC == "")
            {
                shipment.PrinterSettings.LabelPrinter = savedPrinter.LabelPrinter;
            }
            // The report printer uses the same keep-if-usable rule as the label printer.
            if (shipment.PrinterSettings.ReportPrinter == null || !shipment.PrinterSettings.ReportPrinter.IsEnabled || shipment.PrinterSettings.ReportPrinter.PrinterUNC == "")
            {
                shipment.PrinterSettings.ReportPrinter = savedPrinter.ReportPrinter;
            }
            // Unlike the label and report printers, the BOL printer is overwritten from the saved
            // settings whenever LTL is enabled, whatever the shipment already had.
            if (shipment.LTL.IsEnabled)
            {
                shipment.PrinterSettings.BOLPrinter = savedPrinter.BOLPrinter;
            }
            // The DG/Haz report printer is copied when either dangerous goods or hazardous
            // materials is enabled. When neither is enabled, the shipment's own value stays.
            if (shipment.SpecialService.DangerousGoods.IsEnabled || shipment.SpecialService.HazardousMaterials.IsEnabled)
            {
                shipment.PrinterSettings.DGHazReportPrinter = savedPrinter.DGHazReportPrinter;
            }
        }

        /// <summary>
        /// Change Current Sender By account number or Name.
        /// If the sender is available in the list of senders.
        /// </summary>
        /// <param name="sender">SenderAddress</param>
        /// <param name="container">Container</param>
        /// <returns>Boolean indicates sender is found and selected.</returns>
        private bool SetSender(SenderAddress sender, IUnityContainer container)
        {
            // Set by the dispatcher delegate, and true only when a matching sender exists in the
            // service's list and was selected.
            bool set;
            // Cleared by the dispatcher delegate when it finishes. The calling thread polls this
            // flag below to wait for the selection to complete.
            bool WaitForChange;

            // A null sender selects nothing and leaves CurrentSender as ProcessItem set it.
            if (sender == null) return false;

            WaitForChange = true;
            // The trimmed copies of the account and the ID are used later only as field overrides.
            // The lookup inside the delegate tests sender.ID and sender.AccountNumber as they were
            // given.
            string account = sender.AccountNumber;
            string name = sender.ID;

            // Null becomes empty so that Trim cannot throw and the later override tests can
            // compare against "".
            if (account == null) account = "";
            if (name == null) name = "";
            account = account.Trim();
            name = name.Trim();

            set = false;


            // The sender lookup and selection run on the WPF UI thread through BeginInvoke. This
            // method then blocks until that delegate clears WaitForChange.
            Application.Current.Dispatcher.BeginInvoke(
                        new Action(delegate ()
                        {

                            try
                            {

                                // A non-empty ID takes precedence over the account. The account
                                // number is searched only when the ID is null or empty.
                                var sendermanager = container.Resolve<IIntegrationInteractionService>();
                                if (sender.ID != null && sender.ID != "")
                                {
                                    var k = sendermanager.GetSenders();
                                    // The name match is case-insensitive through ToLower on both
                                    // sides, so an ID of "Main" selects a sender named "MAIN".
                                    if (k.Count((m) => m.Name.ToLower() == sender.ID.ToLower()) > 0)
                                    {
                                        sendermanager.SelectSenderByName(sender.ID);
                                        set = true;
                                    }

                                }
                                else if (sender.AccountNumber != null && sender.AccountNumber != "")
                                {
                                    var k = sendermanager.GetSenders();
                                    // The account match is an exact, case-sensitive string
                                    // comparison.
                                    if (k.Count((m) => m.AccountNumber == sender.AccountNumber) > 0)
                                    {
                                        sendermanager.SelectSenderByAccount(sender.AccountNumber);
                                        set = true;
                                    }

                                }
                            }
                            catch (Exception)
                            {
                            }
                            // This sits after the try/catch, so the waiting loop ends even when
                            // resolving or selecting throws. In that case the exception is
                            // discarded and set stays false.
                            WaitForChange = false;
                        })
            );

            // Polls every 10 ms. The loop ends only once the UI dispatcher has run the delegate
            // queued above.
            while (WaitForChange)
                System.Threading.Thread.Sleep(10);



            // Reads the container's current sender after the selection, so a sender switched by
            // SelectSenderByName or SelectSenderByAccount is the base for the overrides that
            // follow.
            ICurrentSender c = container.Resolve<ICurrentSender>();
            CurrentSender = c.CurrentSender.CloneObject();

            // Every non-empty batch value overwrites the matching field of the cloned sender. An
            // empty string keeps the selected sender's value, so a row with City "" and Zip
            // "12345" changes only PostalCode.
            if (account != "") CurrentSender.AccountNumber = account;
            if (name != "") CurrentSender.Name = name;
            // These tests compare only against "", so a null batch field passes and is copied over
            // the selected sender's value. Phone must not be null when its two fields are read.
            if (sender.Address1 != "") CurrentSender.Address1 = sender.Address1;
            if (sender.Address2 != "") CurrentSender.Address2 = sender.Address2;
            if (sender.City != "") CurrentSender.City = sender.City;
            if (sender.State != "") CurrentSender.State = sender.State;
            if (sender.Zip != "") CurrentSender.PostalCode = sender.Zip;
            if (sender.Phone.Number != "") CurrentSender.PhoneNumber.PhoneNumber = sender.Phone.Number;
            if (sender.Phone.Extension != "") CurrentSender.PhoneNumber.Extension = sender.Phone.Extension;
            if (sender.CompanyName != "") CurrentSender.Company = sender.CompanyName;
            if (sender.ContactName != "") CurrentSender.Contact = sender.ContactName;
            if (sender.Country != "") CurrentSender.Country = sender.Country;

            // The result reports only whether a sender was selected. The field overrides above are
            // applied to CurrentSender even when it is false.
            return set;

        }

        /// <summary>
        /// Returns the the current sender
        /// </summary>
        public Sender CurrentSender { get => _CurrentSender; set => _CurrentSender = value; }
        /// <summary>
        /// Backing field for CurrentSender, replaced with a fresh CloneObject result at the start
        /// of every ProcessItem call and again by each SetSender call.
        /// </summary>
        private Sender _CurrentSender;

        /// <summary>
        /// Processes one batch row and returns its reply. Every exit from the main try passes
        /// through the finally block, which restores the selected sender when SetSender changed it.
        /// Errors are reported in the reply; apart from the settings cast, open-ship-index failures
        /// and the two early integration checks, they are not thrown.
        /// </summary>
        public IntegrationBatchReply ProcessItem(BatchInformation information)
        {
            // A missing BatchInformation yields an error reply at once, before any container
            // access.
            if (information == null)
            {
                var re = new IntegrationBatchReply();
                re.Message = "Batch information not supplied.";
                re.Error = true;
                return re;
            };

            // AdditionalSettings must be null or a BatchAdditionalSettings. Any other type makes
            // this direct cast throw, and because it sits before the try, that exception reaches
            // the caller.
            BatchAdditionalSettings ba = (BatchAdditionalSettings)information.AdditionalSettings;

            //Check to see if we have an integration
            bool hasInt = false;
            // integration receives the BeforeBatch and AfterBatch hooks, and iext receives the
            // reprocess and export-error callbacks. Either one may stay null.
            IShippingIntegration integration = null;
            IShippingBatchIntegrationExtensions iext = null;
            try
            {
                var proc = information.Container.Resolve<ISelectedIntegration>();
                if (proc != null)
                {
                    // In wizard mode, the resolved wizard may implement either interface, both, or
                    // neither. hasInt becomes true in all three cases once the resolve succeeds.
                    if (proc.IsWizard)
                    {
                        try
                        {
                            var iw = information.Container.Resolve<IShippingIntegrationWizard>();
                            if (iw is IShippingIntegration)
                            {
                                integration = (IShippingIntegration)iw;
                            }
                            if (iw is IShippingBatchIntegrationExtensions)
                            {
                                iext = (IShippingBatchIntegrationExtensions)iw;
                            }
                            hasInt = true;
                        }
                        catch (Exception)
                        {
                            // When the wizard cannot be resolved, a ShippingIntegrationBase is
                            // built but hasInt stays false. Because the hooks below test hasInt,
                            // this instance's BeforeBatch and AfterBatch are not called in this
                            // method.
                            integration = new ShippingIntegrationBase(information.EventAggregator, information.Container, information.Logger, null);
                        }
                    }
                    else
                    if (proc.IsIntegrationEnabled && proc.Integration is IShippingIntegration)
                    {
                        // In non-wizard mode, the integration is used only when it is enabled and
                        // actually implements IShippingIntegration.
                        integration = (IShippingIntegration)proc.Integration;
                        hasInt = true;
                    }
                }
            }
            catch (Exception)
            {
                // Any failure while resolving the selection leaves the item to be processed with
                // no integration at all.
                hasInt = false;
                integration = null;
            }


            //Process the shipment or return as applicable
            var br = new IntegrationBatchReply();
            // The job ID and row index are attached up front so that every reply returned from
            // here on identifies its row.
            br.BatchJobID = information.UniqueJobID;
            if (information.RowIndex.HasValue) br.RowIndex = information.RowIndex.Value;

            // sendchg records whether SetSender switched the selected sender, so the finally block
            // knows to switch it back. ci keeps the sender that was selected before the switch.
            bool sendchg = false;
            Sender ci = null;
            try
            {
                // ci holds the container's sender object itself, while CurrentSender gets the
                // CloneObject result. GetSender, the SmartPost hub lookup and ProcessReturn read
                // from CurrentSender.
                ci = information.Container.Resolve<ICurrentSender>().CurrentSender;
                CurrentSender = ci.CloneObject();

                // Returns input is handed over before any shipment normalisation. ProcessReturn
                // builds its own wrapper shipment around it.
                if (information.InputObject is Returns)
                {
                    return ProcessReturn(information);
                }
                else if (information.InputObject is Shipment)
                {
                    Shipment ship = (Shipment)information.InputObject;
                    // A Shipment marked as ShipmentType.Return is also routed to ProcessReturn,
                    // with information.InputObject unchanged.
                    if (ship.ShipmentType == ShipmentType.Return)
                    {
                        return ProcessReturn(information);
                    }

                    sendchg = false;
                    // Holds the message of any SetSender exception. A non-empty value stops the
                    // shipment from being submitted further down and becomes the reply's error
                    // text with code -5.
                    string senderr = "";
                    // if there is a defined sender update the current sender to the definition
                    if (ship.Sender != null)
                    {
                        try
                        {
                            sendchg = SetSender(ship.Sender, information.Container);
                        }
                        catch (Exception ex)
                        {
                            senderr = ex.Message;
                        }
                    }

                    var se = information.Container.Resolve<ITransactionStore>();
                    if (se == null)
                    {
                        br.Error = true;
                        br.Message = "The Transaction Store is missing, please verify the module is in the framework.";
                        return br;

                    }
                    // The provider returned by the transaction store is cast to IShippingEngine. A
                    // null result gives an error reply instead of an exception.
                    var shipService = (IShippingEngine)se.ResolveTransacationProvider(typeof(IShippingEngine));
                    if (shipService == null)
                    {
                        br.Error = true;
                        br.Message = "The shipping  service is missing, please verify the module is in the framework.";
                        return br;
                    }


                    //--------------------------------------------------------------
                    //Begin - Process the shipment object

                    //Sender department could have been loaded in settings
                    string sd = ship.Sender.Department;
                    // The row's sender is replaced by one built from CurrentSender through
                    // GetSender. Only Department is carried over from the batch data, which is
                    // read first on the line above.
                    ship.Sender = GetSender(information.Container);
                    ship.Sender.Department = sd;

                    // When the sender department is empty, it falls back to the recipient's
                    // department.
                    if (ship.Sender.Department == "" && ship.Recipient.Department != "")
                    {
                        ship.Sender.Department = ship.Recipient.Department;
                    }
                    bool checkcity = false;
                    // Saved printers, the city check and return-address lookup apply only when
                    // BatchAdditionalSettings were supplied. Without them, checkcity stays false.
                    if (information.AdditionalSettings != null && information.AdditionalSettings is BatchAdditionalSettings)
                    {
                        if (ba.Printers != null && ba.Printers.LabelPrinter != null)
                            setPrinter(ref ship, ba.Printers);
                        checkcity = ba.CityStZipCheckEnabled;

                        // An alternate return address given only by ID, with no Address1 and no
                        // City, is filled from ba.ReturnAddresses by a case-insensitive match on
                        // Sender.Name.
                        if (ship.AlternateReturnAddress.IsEnabled && ship.AlternateReturnAddress.ID != "" && ship.AlternateReturnAddress.Address1 == "" && ship.AlternateReturnAddress.City == "")
                        {
                            //search out the address and assign it.
                            bool notfound = false;
                            // The loop does not stop at the first match, so when two saved
                            // addresses share a name, the last one in the list supplies the
                            // fields.
                            foreach (Sender s in ba.ReturnAddresses)
                            {
                                if (s.Name.ToLower() == ship.AlternateReturnAddress.ID.ToLower())
                                {
                                    ship.AlternateReturnAddress.CompanyName = s.Company;
                                    ship.AlternateReturnAddress.ContactName = s.Contact;
                                    ship.AlternateReturnAddress.Address1 = s.Address1;
                                    ship.AlternateReturnAddress.Address2 = s.Address2;
                                    ship.AlternateReturnAddress.City = s.City;
                                    ship.AlternateReturnAddress.State = s.State;
                                    ship.AlternateReturnAddress.Zip = s.PostalCode;
                                    ship.AlternateReturnAddress.Phone.Number = s.PhoneNumber.PhoneNumber;
                                    ship.AlternateReturnAddress.Phone.Extension = s.PhoneNumber.Extension;
                                    ship.AlternateReturnAddress.Country = s.Country;
                                    notfound = true;
                                }
                            }
                            // notfound is set true on a match. When no saved address matched, the
                            // alternate return address is switched off rather than sent with only
                            // an ID.
                            if (!notfound)
                            {
                                ship.AlternateReturnAddress.IsEnabled = false;
                            }

                        }
                    }

                    // For example, RowIndex 7 gives the TransactionID "Batch Row 7".
                    if (information.RowIndex.HasValue) ship.TransactionID = "Batch Row " + information.RowIndex.Value.ToString();
                    // Payment type NONE defaults to Sender, and package type NONE defaults to
                    // YourPackaging.
                    if (ship.Payment.PaymentType == PaymentTypes.NONE) ship.Payment.PaymentType = PaymentTypes.Sender;
                    if (ship.PackageType == PackageTypes.NONE) ship.PackageType = PackageTypes.YourPackaging;
                    if (ship.Payment == null) ship.Payment = new Payment();
                    // Sender-paid shipments with an empty or whitespace account are billed to
                    // CurrentSender's account number.
                    if (ship.Payment.PaymentType == PaymentTypes.Sender && string.IsNullOrWhiteSpace(ship.Payment.AccountNumber)) ship.Payment.AccountNumber = GetSender(information.Container).AccountNumber;

                    //Smart Post options are present, replace the service type setting
                    switch (ship.Service)
                    {
                        // A top-level SmartPost service is mapped to the matching SmartPost
                        // service type. Other services leave SmartPost.ServiceType as it came in,
                        // so a row may also set it directly.
                        case ServiceType.SmartPostBoundPrintedMatter:
                            ship.SmartPost.ServiceType = SmartPostServiceTypes.SmartPostBoundPrintedMatter;
                            break;
                        case ServiceType.SmartPostMedia:
                            ship.SmartPost.ServiceType = SmartPostServiceTypes.SmartPostMedia;
                            break;
                        // SmartPostParcelPost is the Parcel Select service and SmartPostParcelSelect
                        // its lightweight variant. There is no SmartPost priority mail service type.
                        case ServiceType.SmartPostParcelPost:
                            ship.SmartPost.ServiceType = SmartPostServiceTypes.SmartPostParcelPost;
                            break;
                        case ServiceType.SmartPostParcelSelect:
                            ship.SmartPost.ServiceType = SmartPostServiceTypes.SmartPostParcelSelect;
                            break;
                    }

                    //set Smart Post enable                   
                    if (ship.SmartPost.ServiceType != SmartPostServiceTypes.NONE)
                    {
                        // Once a SmartPost type is set, SmartPost is enabled and Service is
                        // cleared to NONE, so the SmartPost type alone carries the service choice.
                        // Packages[0] must exist for the weight test below.
                        ship.SmartPost.IsEnabled = true;
                        ship.Service = ServiceType.NONE;

                        // The lightweight variant is chosen from the first package's weight, with
                        // 1.0 as the boundary. For example, 0.5 selected as Parcel Select becomes the
                        // lightweight variant, and 1.0 selected as lightweight becomes Parcel Select.
                        if (ship.SmartPost.ServiceType == SmartPostServiceTypes.SmartPostParcelSelect && ship.Packages[0].Weight >= 1.0)
                        {
                            ship.SmartPost.ServiceType = SmartPostServiceTypes.SmartPostParcelPost;
                        }
                        else if (ship.SmartPost.ServiceType == SmartPostServiceTypes.SmartPostParcelPost && ship.Packages[0].Weight < 1.0)
                        {
                            ship.SmartPost.ServiceType = SmartPostServiceTypes.SmartPostParcelSelect;
                        }
                        // An empty hub ID is taken from CurrentSender, which here may be the
                        // sender switched by SetSender.
                        if (ship.SmartPost.HubID == "") ship.SmartPost.HubID = CurrentSender.SmartPostHubID;
                    }

                    //Country Code eval
                    List<Country> countryList = new List<Country>();
                    // Recipient country and state values are turned into codes using the lists
                    // from ILocationProvider.
                    List<State> stateList = new List<State>();
                    var countryServ = information.Container.Resolve<ILocationProvider>();
                    // A missing provider throws, which the outer catch turns into an "Error: ..."
                    // reply.
                    if (countryServ == null) throw new Exception("The country provider is missing. Validate that the data provider is loaded in the framework.");
                    countryList = countryServ.Country_Get();

                    bool foundcountry = false;
                    bool foundstate = false;

                    // Values longer than two characters are treated as names and matched
                    // case-insensitively, so "canada" becomes the code of the entry named
                    // "Canada". A value of two characters or fewer is accepted as a code without
                    // any lookup.
                    if (ship.Recipient.Country.Length > 2)  //original id is the country not the code
                    {
                        foreach (Country c in countryList)
                        {
                            if (ship.Recipient.Country.ToUpper() == c.Name.ToUpper())
                            {
                                ship.Recipient.Country = c.Code;
                                foundcountry = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        foundcountry = true;
                    }

                    // An empty country, or a name with no match in the list, defaults to "US". For
                    // example, a misspelled country name ships as US.
                    if (ship.Recipient.Country == null || ship.Recipient.Country.Trim() == "" || !foundcountry) ship.Recipient.Country = "US";


                    //State Code eval
                    if (ship.Recipient.Country == "US")
                    {
                        // State lists are loaded only for US, CA and MX. For any other country the
                        // list stays empty, so a state name longer than two characters cannot be
                        // matched and is cleared further down.
                        stateList = countryServ.State_Get("US");
                    }
                    else if (ship.Recipient.Country == "CA")
                    {
                        stateList = countryServ.State_Get("CA");
                    }
                    else if (ship.Recipient.Country == "MX")
                    {
                        stateList = countryServ.State_Get("MX");
                    }

                    // States follow the same rule as countries: names longer than two characters
                    // are looked up case-insensitively, and shorter values are accepted as codes.
                    if (ship.Recipient.State.Length > 2)  //original state is the name not the code
                    {
                        foreach (State c in stateList)
                        {
                            if (ship.Recipient.State.ToUpper() == c.Name.ToUpper())
                            {
                                ship.Recipient.State = c.Code;
                                foundstate = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        foundstate = true;
                    }

                    // When the shipment has no packages, an empty package with weight 0 is added,
                    // so later code that reads Packages[0] has an element.
                    if (ship.Packages == null || ship.Packages.Count < 1)
                    {
                        ship.Packages.Add(new Package() { Weight = 0d });
                    }

                    //If no ship references are provided but package references are we will set ship references to the package references.
                    if (ship.References.CustomerReference == "" && ship.Packages[0].References.CustomerReference != "")
                    {
                        // The copy runs in two passes, package to shipment and then shipment to
                        // package. Afterwards, any field set on only one side is set on both. For
                        // example, a package PO "A" with an empty shipment PO makes both "A". When
                        // both sides are non-empty and different, both keep their own values.
                        ship.References.CustomerReference = ship.Packages[0].References.CustomerReference;
                    }
                    if (ship.References.PONumber == "" && ship.Packages[0].References.PONumber != "")
                    {
                        ship.References.PONumber = ship.Packages[0].References.PONumber;
                    }
                    if (ship.References.InvoiceNumber == "" && ship.Packages[0].References.InvoiceNumber != "")
                    {
                        ship.References.InvoiceNumber = ship.Packages[0].References.InvoiceNumber;
                    }
                    if (ship.References.RMANumber == "" && ship.Packages[0].References.RMA != "")
                    {
                        ship.References.RMANumber = ship.Packages[0].References.RMA;
                    }
                    //If package references are NOT provided but ship references are we will set package references to the ship references.
                    if (ship.References.CustomerReference != "" && ship.Packages[0].References.CustomerReference == "")
                    {
                        ship.Packages[0].References.CustomerReference = ship.References.CustomerReference;
                    }
                    if (ship.References.PONumber != "" && ship.Packages[0].References.PONumber == "")
                    {
                        ship.Packages[0].References.PONumber = ship.References.PONumber;
                    }
                    if (ship.References.InvoiceNumber != "" && ship.Packages[0].References.InvoiceNumber == "")
                    {
                        ship.Packages[0].References.InvoiceNumber = ship.References.InvoiceNumber;
                    }
                    if (ship.References.RMANumber != "" && ship.Packages[0].References.RMA == "")
                    {
                        ship.Packages[0].References.RMA = ship.References.RMANumber;
                    }


                    //Set the ShipDate before the city test
                    if (ship.ShipDate < DateTime.Today)
                    {
                        // Dates in the past are moved to today, and future dates are kept. This
                        // happens before the city lookup and before submission.
                        ship.ShipDate = DateTime.Today;
                    }
                    // A state name that could not be matched is cleared here, instead of being
                    // sent as a full name.
                    if (!foundstate) ship.Recipient.State = "";
                    ICityService cityServ = information.Container.Resolve<ICityService>();


                    var f = new CitySearchCriteria();
                    var cities = new List<City>();

                    // US ZIP codes are cut to five characters, so "38116-1234" becomes "38116".
                    // Shorter values are left as they are.
                    if (ship.Recipient.Country == "US" && ship.Recipient.Zip.Length >= 5)
                    {
                        ship.Recipient.Zip = ship.Recipient.Zip.Substring(0, 5);
                    }

                    // The city lookup by ZIP and country runs whether or not the check is enabled.
                    // Its result is used only by the check below.
                    f.PostalCode = ship.Recipient.Zip;
                    f.CountryCode = ship.Recipient.Country;
                    cities = cityServ.Get(f);
                    string ctry = ship.Recipient.Country;
                    // Validation runs only when the check is enabled, the country is US, CA, MX or
                    // BR, and the lookup returned a list.
                    if (cityServ != null && checkcity && (ctry == "US" || ctry == "CA" || ctry == "MX" || ctry == "BR") && cities != null)
                    {

                        if (!CityStZipCheck.CityStateZipFound(cities, ship.Recipient.City, ship.Recipient.State, ship.Recipient.Zip, information.Container, true))
                        {
                            //We know that this is going to fail - don't even try to process this
                            //just skip it and create the error.
                            ShipmentReply gr = new ShipmentReply();
                            // A failed check skips submission. A synthetic error reply is
                            // published through SaveBatchShipmentEvent so the row is still
                            // recorded. Unlike the engine-error path further down, this path
                            // publishes no BatchItemProcessedError, writes no error label and
                            // calls no integration callbacks.
                            Message m = new Message();
                            m.Text = "City/St/Zip Validation Failed";
                            m.Type = MessageType.Error;
                            gr.Error = true;
                            gr.Messages.Add(m);

                            SaveBatchShipmentPayload payload = new SaveBatchShipmentPayload();
                            payload.BatchJobID = information.UniqueJobID;

                            payload.BatchTypeID = information.BatchID;
                            payload.Reply = gr;
                            payload.RowIndex = information.RowIndex;
                            payload.Shipment = ship;
                            information.EventAggregator.GetEvent<SaveBatchShipmentEvent>().Publish(payload);

                            br.Error = true;
                            br.Message = "City/St/Zip Validation Failed";
                            return br;
                        }
                    }




                    // Each call advances the open ship index, so every shipment that gets this far
                    // uses up one index value, even if it later fails.
                    ship.ID = GetNextOpenShipIndex(information.Container, information.EventAggregator);
                    ship.ConfirmShipmentAfterProcess = false;

                    // An unset confirmation flag is replaced with Yes for batch processing.
                    if (ship.BatchConfirmOnShip == Enums.BatchConfirmationFlag.NotSet) ship.BatchConfirmOnShip = Enums.BatchConfirmationFlag.Yes;
                    // BatchLANNEVEL is true exactly when there is more than one package, and
                    // PackageCount mirrors the package list.
                    if (ship.Packages.Count() > 1)
                    {
                        ship.BatchLANNEVEL = true;
                    }
                    else
                    {
                        ship.BatchLANNEVEL = false;
                    }

                    ship.PackageCount = ship.Packages.Count();

                    //Processing preprocess integration
                    if (hasInt && integration != null)
                    {
                        // BeforeBatch may change ship by ref and may cancel the item by clearing
                        // docont. Cancelling returns before submission, but the finally block
                        // still restores the sender.
                        bool docont = true;
                        integration.BeforeBatch(ref ship, ref docont);
                        if (!docont)
                        {
                            br.Error = true;
                            br.Message = "Batch shipment was canceled by integration.";
                            return br;
                        }
                    }

                    //Batch return generation
                    Returns rt = ship.Returns;
                    // The requested return is kept in rt, and the outbound shipment is submitted
                    // with an empty, disabled Returns. rt is processed afterwards, and only when
                    // the outbound submission succeeded.
                    ship.Returns = new Returns();
                    ship.Returns.IsEnabled = false;
                    // BatchGUID ties the shipment to the batch job.
                    ship.BatchGUID = information.UniqueJobID;

                    ShipmentReply ret = new ShipmentReply();
                    // Every failure inside the submission is turned into an error message on ret
                    // with code -5, so the error path below handles both engine errors and
                    // exceptions.
                    try
                    {
                        if (string.IsNullOrEmpty(senderr))
                        {
                            // ProcessWSMPS reads information.InputObject, which is the same object
                            // as ship, so all of the normalisation above carries over into the
                            // package-by-package run.
                            if (ship.Packages.Count > 1 && shipService.ToString().Contains("WebServices"))
                            {
                                ret = ProcessWSMPS(information, shipService, iext);
                            }
                            else
                            {
                                // FIMS shipments go to IFIMSShippingEngine. A missing provider
                                // throws, and the catch below reports that as a "General Error"
                                // message.
                                if (ship.FIMS.IsEnabled)
                                {
                                    var fimsShipService = (IFIMSShippingEngine)se.ResolveTransacationProvider(typeof(IFIMSShippingEngine));
                                    if (fimsShipService == null)
                                    {
                                        throw new Exception("The FIMS shipping service is missing, please verify the module is in the framework.");
                                    }
                                    ret = fimsShipService.CreateFIMSShipment(ship);
                                }
                                else
                                {
                                    ret = shipService.CreateShipment(ship);
                                    if (ret.Error)
                                    {
                                        //Check for integration error
                                        bool reproc = false;
                                        // After an engine error, the integration may change ship
                                        // and ret and ask for one more CreateShipment call. Its
                                        // reply replaces ret whether that retry succeeds or not.
                                        if (iext != null)
                                        {
                                            reproc = iext.ShippingBatchReprocessError(ref ship, ref ret);
                                            if (reproc) ret = shipService.CreateShipment(ship);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            ret.Error = true;
                            ret.Messages.Add(new Message() { PackageNumber = 1, Code = "-5", Text = senderr, Type = MessageType.Error });
                        }
                    }
                    catch (Exception ex)
                    {
                        // The prefix is joined without a space, so a thrown "Timeout" becomes the
                        // message "General ErrorTimeout".
                        ret.Error = true;
                        ret.Messages.Add(new Message() { PackageNumber = 1, Code = "-5", Text = "General Error" + ex.Message, Type = MessageType.Error });
                    }


                    if (ret.Error)
                    {
                        // On error, the row is published for saving together with the failed
                        // reply, and BatchItemProcessedError signals the failure for this item.
                        br.Error = true;

                        SaveBatchShipmentPayload payload = new SaveBatchShipmentPayload();
                        payload.BatchJobID = information.UniqueJobID;
                        payload.BatchTypeID = information.BatchID;
                        payload.Reply = ret;
                        payload.RowIndex = information.RowIndex;
                        payload.Shipment = ship;
                        information.EventAggregator.GetEvent<SaveBatchShipmentEvent>().Publish(payload);
                        information.EventAggregator.GetEvent<BatchItemProcessedError>().Publish("Error");

                        // An empty fileExp means no error label. The label printer must not be
                        // null here, because the switch below reads its LabelType.
                        string fileExp = "";
                        // Only Eltron (EPL) and Zebra (ZPL) label types produce an error label. PNG types
                        // leave fileExp empty, so nothing is printed for them.
                        switch (payload.Shipment.PrinterSettings.LabelPrinter.LabelType)
                        {
                            case LabelTypes.Eltron199:
                            case LabelTypes.Eltron299:
                            case LabelTypes.Eltron399:
                            case LabelTypes.Eltron499:
                                fileExp = BuildEPLErrorLabel(payload);
                                break;
                            case LabelTypes.Zebra188:
                            case LabelTypes.Zebra288:
                            case LabelTypes.Zebra388:
                            case LabelTypes.Zebra488:

                                fileExp = BuildZPLErrorLabel(payload);
                                break;
                            case LabelTypes.PNG4x675:
                            case LabelTypes.PNG4x6:
                            case LabelTypes.PNG4x8:
                            case LabelTypes.PNG4x9:
                                
                                break;
                            case LabelTypes.PNG:
                                
                                break;

                        }
                        // The error label is written and printed only when one was built and the
                        // printer type is not NoLabel.
                        if (fileExp != "" && payload.Shipment.PrinterSettings.LabelPrinter.PrinterType != PrinterTypes.NoLabel)
                        {
                            // create a error label here for the shipment (so we can see at least what was processed)
                            String path;

                            // The file goes to the \Labels share of the active server's address.
                            // Without an active server, path is "" and the file name becomes
                            // "\name", which the runtime treats as the root of the current drive.
                            var us = information.Container.Resolve<ICurrentSender>();
                            if (us.CurrentSender.ActiveFSMSServer != null)
                            {
                                path= @"\\" + us.CurrentSender.ActiveFSMSServer.Address + @"\Labels";
                            }
                            else
                            {
                                path = "";
                            }
                            FilePrintOptions fpo = new FilePrintOptions();
                            // The name is built from the current time to the hundredth of a
                            // second, so 14:05:09.27 gives "BatchErrorLabel14050927.txt". The
                            // StreamWriter below opens with append set to false, so an existing
                            // file of the same name is replaced.
                            string name = "BatchErrorLabel" + DateTime.Now.ToString("HHmmssff") + ".txt";


                            fpo.Filenames.Add(name);
                            fpo.LANNEVELEnabled = false;
                            fpo.Shipment = ship;
                            fpo.NumberOfCopies = 1;
                            // fpo.Shipment is ship itself, so this assignment also replaces ship's
                            // own PrinterSettings with the CloneObject result.
                            fpo.Shipment.PrinterSettings = ship.PrinterSettings.CloneObject();

                            //generate label
                            using (StreamWriter outputFile = new StreamWriter(path + @"\" + name, false))
                            {
                                // The explicit Close and Dispose inside the using are followed by
                                // the using's own Dispose, and StreamWriter accepts being disposed
                                // more than once.
                                outputFile.Write(fileExp);
                                outputFile.Close();
                                outputFile.Dispose();
                            }
                            
                            if (_filePrintService == null)
                            {
                                _filePrintService = information.Container.Resolve<IFilePrinting>();

                                if (_filePrintService == null)
                                {
                                    throw new Exception("Error resolving the File Printing service.");
                                }
                            }
                            
                            // The returned print status is not checked, so a print failure does
                            // not change the reply.
                            FilePrintStatus stt =  _filePrintService.PrintLabelFile(fpo);
                            
                        }
                        // The integration receives the failed shipment and reply after any error
                        // label has been printed.
                        if (iext != null)
                        {
                            iext.ShippingBatchExportError(ship, ret);
                        }
                        //logic for logging errors
                        ShipmentComplete complete = new ShipmentComplete();
                        // Even a failed row produces a ShipmentComplete output, with ShipmentType
                        // reset to Shipment, so the caller can log it.
                        complete.Reply = ret;
                        ship.ShipmentType = ShipmentType.Shipment;
                        complete.Shipment = ship;


                        br.OutputObjects.Add(complete);
                    }
                    else
                    {

                        // The outbound result is added to the outputs before AfterBatch runs and
                        // before any return is processed.
                        ShipmentComplete complete = new ShipmentComplete();
                        complete.Reply = ret;
                        ship.ShipmentType = ShipmentType.Shipment;
                        complete.Shipment = ship;
                        br.OutputObjects.Add(complete);

                        //Processing postprocess integration
                        if (hasInt && integration != null)
                        {
                            integration.AfterBatch(ship, ret);
                        }
                        br.Error = false;
                        // br.Message is set here and set again after the return block, which may
                        // append return messages to ret.
                        br.Message = ret.messages;
                        br.InputObject = ship;

                        // rt is the Returns that came in with the row. It is processed only after
                        // a successful outbound submission.
                        if (rt.IsEnabled)
                        {
                            Sender cs = information.Container.Resolve<ICurrentSender>().CurrentSender;
                            // ship.Returns here is the empty Returns created before submission,
                            // not rt, so this reads that object's confirmation flag.
                            if (ship.Returns.BatchConfirmOnShip != Enums.BatchConfirmationFlag.NotSet) ship.BatchConfirmOnShip = ship.Returns.BatchConfirmOnShip;
                            //Verify that a recipient is set
                            if (rt.Recipient == null || rt.Recipient.IsEmpty())
                                if (ship.AlternateReturnAddress.IsEnabled)
                                {
                                    // When the return has no recipient, three sources are tried in
                                    // order: the alternate return address when it is enabled, then
                                    // ship.Sender when it has both City and Address1, and finally
                                    // the container's current sender. Email and TaxID number come
                                    // from that container sender in the first and third cases.
                                    RecipientAddress recipient = new RecipientAddress();
                                    recipient.AccountNumber = cs.AccountNumber;
                                    recipient.Address1 = ship.AlternateReturnAddress.Address1;
                                    recipient.Address2 = ship.AlternateReturnAddress.Address2;
                                    recipient.City = ship.AlternateReturnAddress.City;
                                    recipient.CompanyName = ship.AlternateReturnAddress.CompanyName;
                                    recipient.ContactName = ship.AlternateReturnAddress.ContactName;
                                    recipient.Country = ship.AlternateReturnAddress.Country;
                                    recipient.Department = "";
                                    if (cs.Email != null) recipient.Email = cs.Email.Address;
                                    recipient.Fax = new Phone();
                                    recipient.LocationNumber = "";
                                    recipient.Phone = ship.AlternateReturnAddress.Phone.CloneObject();
                                    recipient.Residential = false;
                                    recipient.State = ship.AlternateReturnAddress.State;
                                    recipient.TaxID = new TaxID();
                                    recipient.TaxID.Number = cs.TaxID;
                                    recipient.Zip = ship.AlternateReturnAddress.Zip;
                                    rt.Recipient = recipient;
                                }
                                else
                                    if (ship.Sender.City != "" && ship.Sender.Address1 != "")
                                {
                                    //We need to have address information inthe return
                                    RecipientAddress recipient = new RecipientAddress();
                                    // ship.Sender was built by GetSender, so this is
                                    // CurrentSender's address together with the row's department.
                                    recipient.AccountNumber = ship.Sender.AccountNumber;
                                    recipient.Address1 = ship.Sender.Address1;
                                    recipient.Address2 = ship.Sender.Address2;
                                    recipient.City = ship.Sender.City;
                                    recipient.CompanyName = ship.Sender.CompanyName;
                                    recipient.ContactName = ship.Sender.ContactName;
                                    recipient.Country = ship.Sender.Country;
                                    recipient.Department = ship.Sender.Department;
                                    if (cs.Email != null) recipient.Email = cs.Email.Address;
                                    recipient.Fax = new Phone();
                                    recipient.LocationNumber = "";
                                    recipient.Phone = ship.Sender.Phone.CloneObject();
                                    recipient.Residential = false;
                                    recipient.State = ship.Sender.State;
                                    recipient.TaxID = ship.Sender.TaxID.CloneObject();
                                    recipient.Zip = ship.Sender.Zip;
                                    rt.Recipient = recipient;
                                }
                                else
                                {
                                    //We need to have address information inthe return
                                    RecipientAddress recipient = new RecipientAddress();
                                    // This is the last fallback: the container's current sender,
                                    // which may be the sender switched by SetSender for this row.
                                    recipient.AccountNumber = cs.AccountNumber;
                                    recipient.Address1 = cs.Address1;
                                    recipient.Address2 = cs.Address2;
                                    recipient.City = cs.City;
                                    recipient.CompanyName = cs.Company;
                                    recipient.ContactName = cs.Contact;
                                    recipient.Country = cs.Country;
                                    recipient.Department = "";
                                    if (cs.Email != null) recipient.Email = cs.Email.Address;
                                    recipient.Fax = new Phone();
                                    recipient.LocationNumber = "";
                                    // When the container sender has no PhoneNumber,
                                    // recipient.Phone keeps whatever a new RecipientAddress holds
                                    // by default.
                                    if (cs.PhoneNumber != null) recipient.Phone = new Phone(cs.PhoneNumber.PhoneNumber, cs.PhoneNumber.Extension);
                                    recipient.Residential = false;
                                    recipient.State = cs.State;
                                    recipient.TaxID = new TaxID();
                                    recipient.TaxID.Number = cs.TaxID;
                                    recipient.Zip = cs.PostalCode;
                                    rt.Recipient = recipient;
                                }

                            //Verify that a sender is set
                            if (rt.Sender == null || rt.Sender.IsEmpty())
                            {
                                // When the return has no sender, it is built from the outbound
                                // recipient, so the return starts where the outbound shipment was
                                // delivered. Phone and Fax are taken through CloneObject, while
                                // TaxID is assigned directly.
                                ReturnSenderAddress sender = new ReturnSenderAddress();
                                sender.AccountNumber = ship.Recipient.AccountNumber;
                                sender.Address1 = ship.Recipient.Address1;
                                sender.Address2 = ship.Recipient.Address2;
                                sender.City = ship.Recipient.City;
                                sender.CompanyName = ship.Recipient.CompanyName;
                                sender.ContactName = ship.Recipient.ContactName;
                                sender.Country = ship.Recipient.Country;
                                sender.Department = ship.Recipient.Department;
                                sender.Fax = ship.Recipient.Fax.CloneObject();
                                sender.ID = ship.Recipient.ID;
                                sender.Pager = new Phone();
                                sender.Phone = ship.Recipient.Phone.CloneObject();
                                sender.Residential = ship.Recipient.Residential;
                                sender.State = ship.Recipient.State;
                                sender.TaxID = ship.Recipient.TaxID;
                                sender.Zip = ship.Recipient.Zip;
                                rt.Sender = sender;
                            }

                            // The first outbound tracking number is recorded on the return as its
                            // OutboundTrackingNumber.
                            if (ret.TrackingNumber != null && ret.TrackingNumber.Count > 0)
                            {
                                rt.SpecialServices.OutboundTrackingNumber = ret.TrackingNumber[0].Number;
                            }
                            // A return with fewer packages than the outbound takes a new list
                            // holding the outbound's packages. For example, a return with 1
                            // package against an outbound with 3 gets a list of those 3 packages.
                            if (rt.Packages.Count < ship.Packages.Count) rt.Packages = new List<Package>(ship.Packages);
                            //Set return as inputobject
                            information.InputObject = rt;
                            // information.InputObject was set to rt on the line above because
                            // ProcessReturn reads its Returns from there. Only this reply's
                            // messages are used below.
                            IntegrationBatchReply returnh = ProcessReturn(information);

                            // After the return, the caller's BatchInformation is left holding a
                            // clone of ship typed as Return, with rt attached.
                            Shipment ShipReturn = ship.Clone();
                            ShipReturn.Returns = rt;
                            ShipReturn.ShipmentType = ShipmentType.Return;
                            information.InputObject = ShipReturn;

                            //Copty back the returns to the shipping in case the shipping is for beginning data.
                            ship.Returns = rt;

                            //catch error messages
                            if (returnh.OutputObjects != null)
                            {
                                // Return messages are prefixed "Return: " and appended to the
                                // outbound reply. A failed return adds messages but does not set
                                // ret.Error or br.Error.
                                foreach (object o in returnh.OutputObjects)
                                {
                                    if (o is ShipmentComplete)
                                    {
                                        ShipmentComplete sc = (ShipmentComplete)o;
                                        foreach (Message m in sc.Reply.Messages)
                                        {
                                            m.Text = "Return: " + m.Text;
                                            ret.Messages.Add(m);
                                        }
                                    }
                                }
                            }


                        }

                    }

                    // Read again after the return block so that the appended "Return:" messages
                    // can reach br.Message.
                    br.Message = ret.messages;
                    br.InputObject = ship;

                    //END - Process the shipment object
                    //--------------------------------------------------------------

                }
                else
                {
                    // Input that is neither Returns nor Shipment gives an error reply and is not
                    // processed.
                    br.Error = true;
                    br.BatchJobID = information.UniqueJobID;
                    br.Message = "Object supplied is not a `PriraVik.BusinessObjects.Shipping.Shipment`";
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown anywhere in the item become an "Error: " reply carrying the
                // original input object.
                br.Error = true;
                br.BatchJobID = information.UniqueJobID;
                br.InputObject = information.InputObject;
                br.Message = "Error: " + ex.Message.ToString();
            }
            finally
            {
                // Runs on every exit from the try, including the early returns. It restores the
                // sender selected before the row by selecting its name again, and that call also
                // resets CurrentSender.
                if (sendchg)
                {
                    SenderAddress sender = new SenderAddress();
                    sender.ID = ci.Name;
                    SetSender(sender, information.Container);
                }
            }
            return br;
        }

        /// <summary>
        /// Process a return shipment
        /// </summary>
        /// <param name="information"></param>
        /// <returns></returns>
        IntegrationBatchReply ProcessReturn(BatchInformation information)
        {

            //Check to see if we have an integration
            bool hasInt = false;
            // Integration resolution here follows the same rules as in ProcessItem, including the
            // fallback base integration that is not hooked.
            IShippingIntegration integration = null;
            IShippingBatchIntegrationExtensions iext = null;
            try
            {
                var proc = information.Container.Resolve<ISelectedIntegration>();
                if (proc != null)
                {
                    if (proc.IsWizard)
                    {
                        try
                        {
                            var iw = information.Container.Resolve<IShippingIntegrationWizard>();
                            if (iw is IShippingIntegration)
                            {
                                integration = (IShippingIntegration)iw;
                            }
                            if (iw is IShippingBatchIntegrationExtensions)
                            {
                                iext = (IShippingBatchIntegrationExtensions)iw;
                            }
                            hasInt = true;
                        }
                        catch (Exception)
                        {
                            integration = new ShippingIntegrationBase(information.EventAggregator, information.Container, information.Logger, null);
                        }
                    }
                    else
                    if (proc.IsIntegrationEnabled && proc.Integration is IShippingIntegration)
                    {
                        integration = (IShippingIntegration)proc.Integration;
                        hasInt = true;
                    }
                }
            }
            catch (Exception)
            {
                hasInt = false;
                integration = null;
            }
            //Create a shipment reply object for consistency
            var ship = new Shipment();
            // The wrapper shipment takes a new open ship index. InputObject must be a Returns, and
            // the wrapper's Returns refers to that same object, so the defaults set below also
            // change information.InputObject.
            ship.ID = GetNextOpenShipIndex(information.Container, information.EventAggregator);
            ship.Returns = (Returns)information.InputObject;
            ship.Returns.IsEnabled = true;
            if (information.RowIndex.HasValue) ship.TransactionID = "Batch Row " + information.RowIndex.Value.ToString();

            var br = new IntegrationBatchReply();
            br.BatchJobID = information.UniqueJobID;
            var se = information.Container.Resolve<ITransactionStore>();
            if (se == null)
            {
                br.Error = true;
                br.Message = "The Transaction Store is missing, please verify the module is in the framework.";
                return br;

            }

            // When the settings carry no printers, setPrinter returns without changing anything.
            if (information.AdditionalSettings != null && information.AdditionalSettings is BatchAdditionalSettings)
            {
                BatchAdditionalSettings ba = (BatchAdditionalSettings)information.AdditionalSettings;
                setPrinter(ref ship, ba.Printers);
            }

            // SmartPost returns are billed on Ground, all other returns on Express. Both default
            // to sender payment.
            if (ship.Returns.ServiceType == ServiceType.SmartPostReturns)
            {
                // The carrier is set here unconditionally, overriding any carrier given in the
                // input.
                ship.Returns.PaymentType.Carrier = CarrierType.Ground;
                if (ship.Returns.PaymentType.PaymentType == PaymentTypes.NONE)
                {
                    ship.Returns.PaymentType.PaymentType = PaymentTypes.Sender;
                }
            }
            else
            {
                ship.Returns.PaymentType.Carrier = CarrierType.Express;
                if (ship.Returns.PaymentType.PaymentType == PaymentTypes.NONE)
                {
                    ship.Returns.PaymentType.PaymentType = PaymentTypes.Sender;
                }
            }

            // A return package type of NONE defaults to YourPackaging.
            if (ship.Returns.PackageType == PackageTypes.NONE) ship.Returns.PackageType = PackageTypes.YourPackaging;

            // An empty return recipient becomes the container's current sender, through
            // GetReturnRecipient.
            if (ship.Returns.Recipient.IsEmpty())
            {
                ship.Returns.Recipient = GetReturnRecipient(information.Container);
            }
            if (ship.Returns.Sender.Country == null || ship.Returns.Sender.Country.Trim() == "")
            {
                // An empty return-sender country defaults to "US" on both the Returns sender and
                // the wrapper sender.
                ship.Returns.Sender.Country = "US";
                ship.Sender.Country = "US";
            }
            //Add the sender account number to the return if one is not there
            SenderAddress tsender = GetSender(information.Container);
            // tsender comes from CurrentSender. A null or whitespace-only account number counts as
            // missing on both the return sender and the return recipient.
            if (ship.Returns.Sender.AccountNumber == null || ship.Returns.Sender.AccountNumber.Trim() == "")
            {
                ship.Returns.Sender.AccountNumber = tsender.AccountNumber;
            }
            //Add the sender account number to the return if one is not there
            if (ship.Returns.Recipient.AccountNumber == null || ship.Returns.Recipient.AccountNumber.Trim() == "")
            {
                ship.Returns.Recipient.AccountNumber = tsender.AccountNumber;
            }

            // The confirmation flag comes from the Returns object, and NotSet becomes Yes, as in
            // ProcessItem.
            ship.ConfirmShipmentAfterProcess = false;
            ship.ShipmentType = ShipmentType.Return;
            ship.BatchConfirmOnShip = ship.Returns.BatchConfirmOnShip;
            if (ship.BatchConfirmOnShip == Enums.BatchConfirmationFlag.NotSet) ship.BatchConfirmOnShip = Enums.BatchConfirmationFlag.Yes;



            //Processing preprocess integration
            if (hasInt && integration != null)
            {
                // The integration sees the wrapper shipment and may cancel before any carrier call
                // is made.
                bool docont = true;
                integration.BeforeBatch(ref ship, ref docont);
                if (!docont)
                {
                    br.Error = true;
                    br.Message = "Batch shipment was canceled by integration.";
                    return br;
                }
            }


            //Resolve smartpost Hub id
            if (ship.SmartPost.ServiceType != SmartPostServiceTypes.NONE && ship.SmartPost.HubID == "")
            {
                // This checks the wrapper's SmartPost settings, not the Returns object's. The hub
                // is filled from CurrentSender only when a SmartPost type is set and the hub ID is
                // empty.
                ship.SmartPost.HubID = CurrentSender.SmartPostHubID;
            }

            // The same two-pass reference sync as in ProcessItem, here between the Returns
            // references and the first return package. Returns.Packages[0] must exist.
            if (ship.Returns.References.CustomerReference == "" && ship.Returns.Packages[0].References.CustomerReference != "")
            {
                ship.Returns.References.CustomerReference = ship.Returns.Packages[0].References.CustomerReference;
            }
            if (ship.Returns.References.PONumber == "" && ship.Returns.Packages[0].References.PONumber != "")
            {
                ship.Returns.References.PONumber = ship.Returns.Packages[0].References.PONumber;
            }
            if (ship.Returns.References.InvoiceNumber == "" && ship.Returns.Packages[0].References.InvoiceNumber != "")
            {
                ship.Returns.References.InvoiceNumber = ship.Returns.Packages[0].References.InvoiceNumber;
            }
            if (ship.Returns.References.RMANumber == "" && ship.Returns.Packages[0].References.RMA != "")
            {
                ship.Returns.References.RMANumber = ship.Returns.Packages[0].References.RMA;
            }
            //If package references are NOT provided but ship references are we will set package references to the ship references.
            if (ship.Returns.References.CustomerReference != "" && ship.Returns.Packages[0].References.CustomerReference == "")
            {
                ship.Returns.Packages[0].References.CustomerReference = ship.Returns.References.CustomerReference;
            }
            if (ship.Returns.References.PONumber != "" && ship.Returns.Packages[0].References.PONumber == "")
            {
                ship.Returns.Packages[0].References.PONumber = ship.Returns.References.PONumber;
            }
            if (ship.Returns.References.InvoiceNumber != "" && ship.Returns.Packages[0].References.InvoiceNumber == "")
            {
                ship.Returns.Packages[0].References.InvoiceNumber = ship.Returns.References.InvoiceNumber;
            }
            if (ship.Returns.References.RMANumber != "" && ship.Returns.Packages[0].References.RMA == "")
            {
                ship.Returns.Packages[0].References.RMA = ship.Returns.References.RMANumber;
            }


            // gg is the same Returns object as ship.Returns, because both come from
            // information.InputObject. r collects only the inbound reply.
            ShipmentReply rr = new ShipmentReply();
            Returns gg = (Returns)information.InputObject;
            BatchShipmentReply r = new BatchShipmentReply();

            //Set the ShipDate before the return process
            if (ship.ShipDate < DateTime.Today)
            {
                // Past ship dates become today before any return call is made.
                ship.ShipDate = DateTime.Today;
            }
            // The label kind is taken from the first enabled flag, checked in the order
            // EmailLabels, PrintedLabel, ReturnTags. When none is enabled, the reply is the error
            // "Return Type flag not set."
            if (gg.EmailLabels.IsEnabled)
            {
                var shipMethod = se.ResolveTransacationProvider(typeof(IEmailLabel));
                if (shipMethod == null)
                {
                    br.Error = true;
                    br.Message = "The return shipping  service is missing, please verify the module is in the framework.";
                    return br;
                }
                var service = (IEmailLabel)shipMethod;
                ship.Returns.EmailLabels.IsEnabled = true;
                 
                // The email-label service receives the batch's web service settings before the
                // call.
                service.WebServiceSettings = information.WebServiceSettings;
                // Email returns with more than one package are rejected on WebServices providers
                // instead of being split.
                if (ship.Returns.Packages.Count > 1 && service.ToString().Contains("WebServices"))
                {
                    br.Error = true;
                    br.Message = "The Batch LANNEVEL with EMail Returns is not supported.";
                    return br;
                }
                rr = service.CreateEmailLabel(ship);
                // After an error, the integration may change ship and rr and ask for one more
                // CreateEmailLabel call.
                if (rr.Error)
                {
                    //Check for integration error
                    if (iext != null)
                    {
                        bool reproc = false;
                        reproc = iext.ReturnsBatchReprocessError(ref ship, ref rr);
                        if (reproc) rr = service.CreateEmailLabel(ship);
                    }
                }
            }
            else if (gg.PrintedLabel.IsEnabled)
            {
                // For printed returns, the addresses, payment and references used come from the
                // Returns object.
                ship.Returns.PrintedLabel.IsEnabled = true;

                //Printed return shipments need to have some shipment information swapped,
                //The return and shipment sender recipient are flipped. 
                ship.ShipmentType = ShipmentType.Return;
                // The wrapper's own payment, sender, recipient and references are replaced with
                // new objects or disabled, while the Returns payment, recipient and references are
                // enabled.
                ship.Returns.PaymentType.IsEnabled = true;
                ship.Returns.Recipient.IsEnabled = true;
                ship.Returns.References.IsEnabled = true;
                ship.Payment.IsEnabled = false;
                ship.Sender = new SenderAddress();
                ship.Recipient = new RecipientAddress();
                ship.Recipient.IsEnabled = false;
                ship.References.IsEnabled = false;


                var shipMethod = se.ResolveTransacationProvider(typeof(IPrintedReturn));
                if (shipMethod == null)
                {
                    br.Error = true;
                    br.Message = "The shipping  service is missing, please verify the module is in the framework.";
                    return br;
                }
                var service = (IPrintedReturn)shipMethod;

                //Handle batch LANNEVEL for this type differently....
                if (ship.Returns.Packages.Count > 1 && service.ToString().Contains("WebServices"))
                {
                    // Multi-package printed returns on WebServices go to ProcessWSMPSReturn, which
                    // builds its own wrapper from information.InputObject.
                    rr = ProcessWSMPSReturn(information, service, iext);
                }
                else
                {
                    // Single-package printed returns, or returns on other providers, are sent with
                    // one CreateReturn call, with one integration retry after an error.
                    rr = service.CreateReturn(ship);
                    if (rr.Error)
                    {
                        //Check for integration error
                        if (iext != null)
                        {
                            bool reproc = false;
                            reproc = iext.ReturnsBatchReprocessError(ref ship, ref rr);
                            if (reproc) rr = service.CreateReturn(ship);
                        }
                    }
                }
            }
            else if (gg.ReturnTags.IsEnabled)
            {
                // Return tags are resolved and checked the same way as email labels. A missing
                // provider gives an error reply.
                var shipMethod = se.ResolveTransacationProvider(typeof(IReturnTag));
                if (shipMethod == null)
                {
                    br.Error = true;
                    br.Message = "The return tag service is missing, please verify the module is in the framework.";
                    return br;
                }
                var service = (IReturnTag)shipMethod;
                ship.Returns.ReturnTags.IsEnabled = true;
                
                // As with email labels, multi-package tag returns on WebServices providers are
                // rejected.
                service.WebServiceSettings = information.WebServiceSettings;
                if (ship.Returns.Packages.Count > 1 && service.ToString().Contains("WebServices"))
                {
                    br.Error = true;
                    br.Message = "The Batch LANNEVEL with Return Tags is not supported.";
                    return br;
                }
                // After an error, the integration may change ship and rr and ask for one more
                // CreateTag call.
                rr = service.CreateTag(ship);
                if (rr.Error)
                {
                    //Check for integration error
                    if (iext != null)
                    {
                        bool reproc = false;
                        reproc = iext.ReturnsBatchReprocessError(ref ship, ref rr);
                        if (reproc) rr = service.CreateTag(ship);
                    }
                }
            }
            else
            {
                // No return flag was set, so no service is called and the reply carries only this
                // message.
                rr.Error = true;
                rr.Messages.Add(new Message(MessageType.Error, "Return Type flag not set.", "", 1));
            }

            ship.ShipmentType = ShipmentType.Return;//Make sure that this is set back below acr

            // r receives the inbound reply, but it is not part of the returned
            // IntegrationBatchReply.
            r.Inbound = rr;
            if (rr.Error)
            {
                // The error path publishes the same save and error events as ProcessItem but
                // prints no error label.
                br.Error = true;

                SaveBatchShipmentPayload payload = new SaveBatchShipmentPayload();
                payload.BatchJobID = information.UniqueJobID;
                payload.BatchTypeID = information.BatchID;
                payload.Reply = rr;
                payload.RowIndex = information.RowIndex;
                payload.Shipment = ship;
                information.EventAggregator.GetEvent<SaveBatchShipmentEvent>().Publish(payload);
                information.EventAggregator.GetEvent<BatchItemProcessedError>().Publish("Error");


                if (iext != null)
                {
                    iext.ReturnsBatchExportError(ship, rr);
                }
                //logic for logging errors
                ShipmentComplete complete = new ShipmentComplete();
                complete.Reply = rr;
                // ShipmentType is reset to Shipment before the failed wrapper is stored in the
                // output.
                ship.ShipmentType = ShipmentType.Shipment;
                complete.Shipment = ship;


                br.OutputObjects.Add(complete);
            }
            else
            {
                //Processing postprocess integration
                if (hasInt && integration != null)
                {
                    integration.AfterBatch(ship, rr);
                }

                // Success adds the wrapper with its reply as a ShipmentComplete, after AfterBatch
                // has run.
                ShipmentComplete complete = new ShipmentComplete();
                complete.Shipment = ship;
                complete.Reply = rr;
                br.OutputObjects.Add(complete);

                br.Error = false;
                br.Message = rr.messages;
                br.InputObject = ship;
                // The row index is copied only on this success branch.
                if (information.RowIndex.HasValue) br.RowIndex = information.RowIndex.Value;
            }
            // Message and InputObject are set for both branches, so a failed reply also carries
            // rr's messages and the wrapper.
            br.Message = rr.messages;
            br.InputObject = ship;
            return br;
        }

        /// <summary>
        /// Process consolidated LANNEVEL - called from the process item proceedure
        /// </summary>
        /// <param name="information"></param>
        /// <param name="shipService"></param>
        /// <param name="batchExtensions"></param>
        /// <returns></returns>
        ShipmentReply ProcessWSMPS(BatchInformation information, IShippingEngine shipService, IShippingBatchIntegrationExtensions batchExtensions)
        {
            // This is the same Shipment object that ProcessItem normalised, read from
            // information.InputObject.
            Shipment shipment = (Shipment)information.InputObject;

            List<ShipmentReply> replys = new List<ShipmentReply>();
            ShipmentReply fullreply = new ShipmentReply();

            List<Package> packs = new List<Package>();
            List<Package> packsr = new List<Package>();
            int count = 0;
            bool error = false;
            ShipmentReply createshipreply = new ShipmentReply();
            try
            {


                string ctry = shipment.Recipient.Country;

                shipService.WebServiceSettings = information.WebServiceSettings;

                // Returns are switched off and confirmation is deferred for each package call.
                shipment.Returns.IsEnabled = false;
                shipment.ConfirmShipmentAfterProcess = false;
                // packs holds the packages not yet sent. The shipment is reduced to the first
                // package, and packsr records the packages in the order they were sent.
                packs.AddRange(shipment.Packages);
                shipment.Packages.Clear();
                shipment.Packages.Add(packs[0]);
                packs.RemoveAt(0);
                packsr.Add(shipment.Packages[0]);

                // The first package creates the master shipment. Its reply supplies the master
                // tracking number for the packages that follow.
                createshipreply = shipService.CreateShipment(shipment);

                // A failed first package may be retried once after the integration adjusts the
                // shipment.
                if (createshipreply.Error)
                {
                    //Check for integration error
                    bool reproc = false;
                    if (batchExtensions != null)
                    {
                        reproc = batchExtensions.ShippingBatchReprocessError(ref shipment, ref createshipreply);
                        if (reproc) createshipreply = shipService.CreateShipment(shipment);
                    }
                }
                replys.Add(createshipreply);

                if (!createshipreply.Error)
                {
                    // Further packages are sent only after the first one succeeded, and the loop
                    // stops after the first failed AddPackage. For 3 packages, the calls are
                    // CreateShipment(p1), AddPackage(p2, 1) and AddPackage(p3, 2).
                    while (packs.Count > 0 && !error)
                    {
                        count++;
                        Package pak = packs[0];
                        packs.RemoveAt(0);
                        shipment.Packages.Clear();
                        shipment.Packages.Add(pak);
                        packsr.Add(shipment.Packages[0]);

                        // count is the sequence number starting at 1, and the master tracking
                        // number comes from the first reply.
                        ShipmentReply createpackreply = shipService.AddPackage(shipment, "", count, replys[0].MasterTrackingNumber.Number);
                        if (createpackreply.Error)
                        {
                            error = true;
                        }
                        // Each added-package reply gets a clone of the shipment's recipient.
                        createpackreply.Recipient = (RecipientAddress)shipment.Recipient.Clone();
                        replys.Add(createpackreply);
                    }

                }

            }
            catch (Exception ex)
            {
                // An exception returns only its message. The shipment's package list is left as it
                // was at the moment of the throw.
                fullreply.Error = true;
                fullreply.Messages.Add(new Message(MessageType.Error, ex.Message, "", 1));
                return fullreply;
            }

            // The shipment ends with only the packages that were sent. With 3 packages and the
            // second AddPackage failing, that is [p1, p2].
            shipment.Packages = packsr;

            //Merge package replys into full reply.
            foreach (ShipmentReply r in replys)
            {

                // Failed replies add their messages and mark the merged reply as an error.
                // Successful replies add their first package, their first tracking number, all of
                // their label buffers, and their counts, weights and charges.
                if (r.Error)
                {
                    //copy the messages over....
                    fullreply.Error = true;
                    for (int i = 0; i < r.Messages.Count; i++)
                    {
                        fullreply.Messages.Add(r.Messages[i]);
                    }
                }
                else
                {
                    // Each sum adds the reply's value to the running total. For example, two
                    // replies with PackageCount 1 and NetCharge.NetCharge 10.00 and 12.50 give 2
                    // and 22.50.
                    fullreply.PackageCount = fullreply.PackageCount + r.PackageCount;
                    fullreply.DIMWeight = fullreply.DIMWeight + r.DIMWeight;
                    fullreply.Packages.Add(r.Packages[0]);
                    fullreply.TrackingNumber.Add(r.TrackingNumber[0]);
                    for (int i = 0; i < r.LabelBuffers.Count; i++)
                    {
                        fullreply.LabelBuffers.Add(r.LabelBuffers[i]);
                    }
                    fullreply.Charges.BilledWeight = fullreply.Charges.BilledWeight + r.Charges.BilledWeight;
                    fullreply.Charges.ListCharge.BaseCharge = fullreply.Charges.ListCharge.BaseCharge + r.Charges.ListCharge.BaseCharge;
                    fullreply.Charges.ListCharge.CustomerHandlingCharge = fullreply.Charges.ListCharge.CustomerHandlingCharge + r.Charges.ListCharge.CustomerHandlingCharge;
                    fullreply.Charges.ListCharge.EffectiveNetDiscount = fullreply.Charges.ListCharge.EffectiveNetDiscount + r.Charges.ListCharge.EffectiveNetDiscount;
                    fullreply.Charges.ListCharge.NetCharge = fullreply.Charges.ListCharge.NetCharge + r.Charges.ListCharge.NetCharge;
                    fullreply.Charges.ListCharge.NetFreightCharge = fullreply.Charges.ListCharge.NetFreightCharge + r.Charges.ListCharge.NetFreightCharge;
                    fullreply.Charges.ListCharge.TotalSurcharge = fullreply.Charges.ListCharge.TotalSurcharge + r.Charges.ListCharge.TotalSurcharge;
                    fullreply.Charges.ListCharge.TotalCustomerHandlingCharge = fullreply.Charges.ListCharge.TotalCustomerHandlingCharge + r.Charges.ListCharge.TotalCustomerHandlingCharge;
                    fullreply.Charges.ListCharge.TotalDiscountAmount = fullreply.Charges.ListCharge.TotalDiscountAmount + r.Charges.ListCharge.TotalDiscountAmount;
                    fullreply.Charges.NetCharge.BaseCharge = fullreply.Charges.NetCharge.BaseCharge + r.Charges.NetCharge.BaseCharge;
                    fullreply.Charges.NetCharge.CustomerHandlingCharge = fullreply.Charges.NetCharge.CustomerHandlingCharge + r.Charges.NetCharge.CustomerHandlingCharge;
                    fullreply.Charges.NetCharge.EffectiveNetDiscount = fullreply.Charges.NetCharge.EffectiveNetDiscount + r.Charges.NetCharge.EffectiveNetDiscount;
                    fullreply.Charges.NetCharge.NetCharge = fullreply.Charges.NetCharge.NetCharge + r.Charges.NetCharge.NetCharge;
                    fullreply.Charges.NetCharge.NetFreightCharge = fullreply.Charges.NetCharge.NetFreightCharge + r.Charges.NetCharge.NetFreightCharge;
                    fullreply.Charges.NetCharge.TotalSurcharge = fullreply.Charges.NetCharge.TotalSurcharge + r.Charges.NetCharge.TotalSurcharge;
                    fullreply.Charges.NetCharge.TotalCustomerHandlingCharge = fullreply.Charges.NetCharge.TotalCustomerHandlingCharge + r.Charges.NetCharge.TotalCustomerHandlingCharge;
                    fullreply.Charges.NetCharge.TotalDiscountAmount = fullreply.Charges.NetCharge.TotalDiscountAmount + r.Charges.NetCharge.TotalDiscountAmount;
                }

            }

            // When the first package failed, the merged reply holds only that package's error
            // messages.
            return fullreply;

        }

        /// <summary>
        /// Splits a multi-package printed return into one CreateReturn call per package and merges
        /// the replies the way ProcessWSMPS does. The wrapper built here holds only the Returns
        /// object, without the ID, TransactionID or address changes that ProcessReturn made on its
        /// own wrapper.
        /// </summary>
        ShipmentReply ProcessWSMPSReturn(BatchInformation information, IPrintedReturn shipService, IShippingBatchIntegrationExtensions batchExtensions)
        {
            // The Returns here is the object ProcessReturn already filled with defaults, since
            // both read it from information.InputObject.
            Shipment shipment = new Shipment();
            shipment.Returns = (Returns)information.InputObject;

            // Saved printers are applied to this wrapper, because it does not share
            // ProcessReturn's wrapper.
            if (information.AdditionalSettings != null && information.AdditionalSettings is BatchAdditionalSettings)
            {
                BatchAdditionalSettings ba = (BatchAdditionalSettings)information.AdditionalSettings;
                setPrinter(ref shipment, ba.Printers);
            }

            List<ShipmentReply> replys = new List<ShipmentReply>();
            ShipmentReply fullreply = new ShipmentReply();

            List<Package> packs = new List<Package>();
            List<Package> packsr = new List<Package>();
            int count = 0;
            bool error = false;
            ShipmentReply createretreply = new ShipmentReply();
            try
            {


                string ctry = shipment.Recipient.Country;

                // The package split matches ProcessWSMPS, but acts on Returns.Packages.
                packs.AddRange(shipment.Returns.Packages);
                shipment.Returns.Packages.Clear();
                shipment.Returns.Packages.Add(packs[0]);
                packs.RemoveAt(0);
                packsr.Add(shipment.Returns.Packages[0]);

                // The first package is sent alone. Further packages are sent only when this call
                // succeeded.
                createretreply = shipService.CreateReturn(shipment);

                replys.Add(createretreply);
                if (!createretreply.Error)
                {
                    // Each remaining package is sent with its own CreateReturn call, and the loop
                    // stops after the first failure.
                    while (packs.Count > 0 && !error)
                    {
                        count++;
                        Package pak = packs[0];
                        packs.RemoveAt(0);
                        shipment.Returns.Packages.Clear();
                        shipment.Returns.Packages.Add(pak);
                        packsr.Add(shipment.Returns.Packages[0]);

                        ShipmentReply createpackreply = shipService.CreateReturn(shipment);
                        if (createpackreply.Error)
                        {
                            error = true;
                        }
                        // Each package reply gets a clone of the wrapper's Recipient.
                        createpackreply.Recipient = (RecipientAddress)shipment.Recipient.Clone();
                        replys.Add(createpackreply);
                    }

                }

            }
            catch (Exception ex)
            {
                fullreply.Error = true;
                fullreply.Messages.Add(new Message(MessageType.Error, ex.Message, "", 1));
                return fullreply;
            }

            // Only the packages that were sent remain on the Returns object.
            shipment.Returns.Packages = packsr;

            //Merge package replys into full reply.
            foreach (ShipmentReply r in replys)
            {

                // Merged the same way as in ProcessWSMPS: errors contribute messages, and
                // successes contribute their packages, tracking numbers, label buffers and summed
                // charges.
                if (r.Error)
                {
                    //copy the messages over....
                    fullreply.Error = true;
                    for (int i = 0; i < r.Messages.Count; i++)
                    {
                        fullreply.Messages.Add(r.Messages[i]);
                    }
                }
                else
                {
                fullreply.PackageCount = fullreply.PackageCount + r.PackageCount;
                fullreply.DIMWeight = fullreply.DIMWeight + r.DIMWeight;
                fullreply.Packages.Add(r.Packages[0]);
                fullreply.TrackingNumber.Add(r.TrackingNumber[0]);
                for (int i = 0; i < r.LabelBuffers.Count; i++)
                {
                    fullreply.LabelBuffers.Add(r.LabelBuffers[i]);
                }

                fullreply.Charges.BilledWeight = fullreply.Charges.BilledWeight + r.Charges.BilledWeight;
                fullreply.Charges.ListCharge.BaseCharge = fullreply.Charges.ListCharge.BaseCharge + r.Charges.ListCharge.BaseCharge;
                fullreply.Charges.ListCharge.CustomerHandlingCharge = fullreply.Charges.ListCharge.CustomerHandlingCharge + r.Charges.ListCharge.CustomerHandlingCharge;
                fullreply.Charges.ListCharge.EffectiveNetDiscount = fullreply.Charges.ListCharge.EffectiveNetDiscount + r.Charges.ListCharge.EffectiveNetDiscount;
                fullreply.Charges.ListCharge.NetCharge = fullreply.Charges.ListCharge.NetCharge + r.Charges.ListCharge.NetCharge;
                fullreply.Charges.ListCharge.NetFreightCharge = fullreply.Charges.ListCharge.NetFreightCharge + r.Charges.ListCharge.NetFreightCharge;
                fullreply.Charges.ListCharge.TotalSurcharge = fullreply.Charges.ListCharge.TotalSurcharge + r.Charges.ListCharge.TotalSurcharge;
                fullreply.Charges.ListCharge.TotalCustomerHandlingCharge = fullreply.Charges.ListCharge.TotalCustomerHandlingCharge + r.Charges.ListCharge.TotalCustomerHandlingCharge;
                fullreply.Charges.ListCharge.TotalDiscountAmount = fullreply.Charges.ListCharge.TotalDiscountAmount + r.Charges.ListCharge.TotalDiscountAmount;
                fullreply.Charges.NetCharge.BaseCharge = fullreply.Charges.NetCharge.BaseCharge + r.Charges.NetCharge.BaseCharge;
                fullreply.Charges.NetCharge.CustomerHandlingCharge = fullreply.Charges.NetCharge.CustomerHandlingCharge + r.Charges.NetCharge.CustomerHandlingCharge;
                fullreply.Charges.NetCharge.EffectiveNetDiscount = fullreply.Charges.NetCharge.EffectiveNetDiscount + r.Charges.NetCharge.EffectiveNetDiscount;
                fullreply.Charges.NetCharge.NetCharge = fullreply.Charges.NetCharge.NetCharge + r.Charges.NetCharge.NetCharge;
                fullreply.Charges.NetCharge.NetFreightCharge = fullreply.Charges.NetCharge.NetFreightCharge + r.Charges.NetCharge.NetFreightCharge;
                fullreply.Charges.NetCharge.TotalSurcharge = fullreply.Charges.NetCharge.TotalSurcharge + r.Charges.NetCharge.TotalSurcharge;
                fullreply.Charges.NetCharge.TotalCustomerHandlingCharge = fullreply.Charges.NetCharge.TotalCustomerHandlingCharge + r.Charges.NetCharge.TotalCustomerHandlingCharge;
                fullreply.Charges.NetCharge.TotalDiscountAmount = fullreply.Charges.NetCharge.TotalDiscountAmount + r.Charges.NetCharge.TotalDiscountAmount;
                }
            }

            // A failure of the first package leaves the merged reply holding only that package's
            // messages.
            return fullreply;

        }

        /// <summary>
        /// Use the sender in the batch to set the return recipient - which is the sender
        /// </summary>
        /// <param name="_container"></param>
        /// <returns></returns>
        RecipientAddress GetReturnRecipient(IUnityContainer _container)
        {
            // Reads the container's current sender directly, not the CurrentSender property, so
            // any SetSender overrides on the clone are not included.
            ICurrentSender s = _container.Resolve<ICurrentSender>();

            RecipientAddress recipient = new RecipientAddress();
            recipient.AccountNumber = s.CurrentSender.AccountNumber;
            recipient.Address1 = s.CurrentSender.Address1;
            recipient.Address2 = s.CurrentSender.Address2;
            recipient.City = s.CurrentSender.City;
            recipient.CompanyName = s.CurrentSender.Company;
            recipient.ContactName = s.CurrentSender.Contact;
            recipient.Country = s.CurrentSender.Country;
            recipient.Phone = new Phone();
            // The container sender's PhoneNumber must not be null here.
            recipient.Phone.Number = s.CurrentSender.PhoneNumber.PhoneNumber;
            recipient.Phone.Extension = s.CurrentSender.PhoneNumber.Extension;
            recipient.State = s.CurrentSender.State;
            recipient.TaxID = new TaxID();
            recipient.TaxID.Number = s.CurrentSender.TaxID;
            // The tax ID type is set to EmployerIdentificationNumber for every recipient built
            // here.
            recipient.TaxID.Type = TaxIDType.EmployerIdentificationNumber;
            recipient.Zip = s.CurrentSender.PostalCode;
            if (s.CurrentSender.Email != null) recipient.Email = s.CurrentSender.Email.Address;
            return recipient;

        }

        /// <summary>
        /// Use the sender in the batch to set the return sender
        /// </summary>
        /// <param name="_container"></param>
        /// <returns></returns>
        SenderAddress GetSender(IUnityContainer _container)
        {
            // Builds the sender from the CurrentSender property, which must be set before this is
            // called. ID takes the sender's Name and Zip takes PostalCode. Department and email
            // are not set.
            SenderAddress sender = new SenderAddress();
            sender.AccountNumber = CurrentSender.AccountNumber;
            sender.Address1 = CurrentSender.Address1;
            sender.Address2 = CurrentSender.Address2;
            sender.City = CurrentSender.City;
            sender.CompanyName = CurrentSender.Company;
            sender.ContactName = CurrentSender.Contact;
            sender.Country = CurrentSender.Country;
            sender.Phone = new Phone();
            sender.Phone.Number = CurrentSender.PhoneNumber.PhoneNumber;
            sender.Phone.Extension = CurrentSender.PhoneNumber.Extension;
            sender.State = CurrentSender.State;
            sender.TaxID = new TaxID();
            sender.TaxID.Number = CurrentSender.TaxID;
            sender.LTLAccountNumber = CurrentSender.LTLAccountNumber;
            sender.ID = CurrentSender.Name;
            sender.Zip = CurrentSender.PostalCode;
            return sender;
        }

        /// <summary>
        /// Go get the open ship index value to assign to the shipment
        /// </summary>
        /// <param name="_container"></param>
        /// <param name="_eventaggregator"></param>
        /// <returns></returns>
        string GetNextOpenShipIndex(IUnityContainer _container, IEventAggregator _eventaggregator)
        {
            // Every branch either assigns val from OpenShipIndex or throws, so the returned value
            // is the index as it stood before Increment.
            string val = "NotCreated";
            try
            {
                var s = _container.Resolve<IOpenShipIndex>();
                // When an index exists locally, it is loaded. The data provider is consulted only
                // when NewIndexNeededSoon reports that a fresh starting value is needed.
                if (s.PreviouslyCreated(""))
                {
                    s.Load("", null);
                    if (s.NewIndexNeededSoon())
                    {
                        // The fresh starting value comes from the data-provider IOpenShipIndex and
                        // is saved locally before the first value is taken from it.
                        var m = _container.Resolve<PriraVik.BusinessObjects.Shipping.DataProviders.IOpenShipIndex>();
                        int port = m.Get();
                        s.Reset(port);
                        s.Save("");
                        val = s.OpenShipIndex;
                        s.Increment();
                    }
                    else
                    {
                        // For example, when OpenShipIndex is "1042", that string becomes the ship
                        // ID and the stored index moves on.
                        val = s.OpenShipIndex;
                        s.Increment();
                    }
                }
                else
                {
                    // On first use, the index is reset from the data provider. This branch does
                    // not call Save.
                    var m = _container.Resolve<PriraVik.BusinessObjects.Shipping.DataProviders.IOpenShipIndex>();
                    int port = m.Get();
                    s.Reset(port);
                    val = s.OpenShipIndex;
                    s.Increment();
                }

            }
            catch (Exception ex)
            {
                // Any failure is rethrown with a fixed prefix and ends up in ProcessItem's outer
                // catch.
                throw new Exception("Critical error creating open ship index.  " + ex.Message.ToString());
            }
            return val;
        }

        /// <summary>
        /// Builds an EPL error label from the payload's shipment and reply. Reply.Messages must
        /// hold at least one entry. Field values are placed between double quotes exactly as they
        /// are.
        /// </summary>
        string BuildEPLErrorLabel(SaveBatchShipmentPayload payload)
        {
            SenderAddress s = payload.Shipment.Sender;
            Shipment sh = payload.Shipment;
            ShipmentReply sr = payload.Reply;
            RecipientAddress r = payload.Shipment.Recipient;

            // EPL
            // Construct the string to build the label
            var label = "";

            // The form setup commands come first, before any field is drawn.
            label += "N\n";
            label += "OD10\n";
            label += "q812\n"; // Lable Width
            label += "Q1370,24\n"; // Label Length, Vertical Spacing
            label += "D15\n"; // set printer contrast
            label += "ZB\n";

            // Three horizontal rules divide the label into sender, recipient and message areas,
            // and one vertical rule splits the top area.
            label += "LO10,146,790,2\n";
            label += "LO10,403,790,2\n";
            label += "LO10,751,790,2\n";
            label += "LO477,0,2,146\n";

            //From - sender address   
            label += "A35,23,0,2,1,1,N,\"" + s.ContactName + "\"\n";
            // The sender block uses the shipment's Sender, which ProcessItem built from
            // CurrentSender.
            label += "A35,43,0,2,1,1,N,\"" + s.CompanyName + "\"\n";
            label += "A35,63,0,2,1,1,N,\"" + s.Address1 + "\"\n";
            label += "A35,84,0,2,1,1,N,\"" + s.Address2 + "\"\n";
            label += "A35,104,0,2,1,1,N,\"" + s.City + ", " + s.State + " " + s.Zip + "\"\n";
            label += "A35,124,0,2,1,1,N,\"" + s.Country + "\"\n";

            // The ship date is printed with DateTime's default ToString format for the current
            // culture.
            label += "A490,4,0,2,1,1,N,\"Ship Date: " + sh.ShipDate.ToString() + "\"\n"; //Ship option - need to date the label

            //****************************************************************************
            //To - recipient
            label += "A10,153,0,3,1,1,N,\"TO\"\n";

            // The recipient's name and address lines use the larger font, and city, state and ZIP
            // go on one line.
            label += "A43,153,0,4,1,1,N,\"" + r.CompanyName + "\"\n";
            label += "A43,188,0,4,1,1,N,\"" + r.ContactName + "\"\n";
            label += "A43,223,0,4,1,1,N,\"" + r.Address1 + "\"\n";
            label += "A43,258,0,4,1,1,N,\"" + r.Address2 + "\"\n";
            label += "A43,296,0,3,1,2,N,\"" + r.City + " " + r.State + " " + r.Zip + "\"\n";

            //******************************************************************
            //Show the error messages

            label += "A43,453,0,4,3,3,N,\"ERROR: " + sr.Messages[0].Text + "\"\n";
            // These lines show the service name and the customer reference, invoice and PO
            // references below the first reply message.
            label += "A43,453,0,4,3,3,N,\"Error Msg: " + sh.Service.ToString() + "\"\n";
            label += "A43,453,0,4,3,3,N,\"Ref: " + sh.References.CustomerReference + "\"\n";
            label += "A43,453,0,4,3,3,N,\"Inv: " + sh.References.InvoiceNumber + "\"\n";
            label += "A43,453,0,4,3,3,N,\"PO: " + sh.References.PONumber + "\"\n";

            // P1 prints one copy of the form built above.
            label += "P1\n";
            return label;

        }

        /// <summary>
        /// Some graphic stuff for error labels.
        /// </summary>
        /// <param name="payload"></param>
        /// <returns></returns>
        string BuildZPLErrorLabel(SaveBatchShipmentPayload payload)
        {
            // Builds a ZPL error label with sender, recipient, an "ERROR: DO NOT SHIP" banner, the
            // first reply message, the service, and the references, with the customer reference
            // also shown as a barcode. Reply.Messages must hold at least one entry.
            SenderAddress s = payload.Shipment.Sender;
            Shipment sh = payload.Shipment;
            ShipmentReply sr = payload.Reply;
            RecipientAddress r = payload.Shipment.Recipient;

            // ZPL
            // Construct the string to build the label
            var label = "";

            // ^XA opens the format. ^LH moves the label home, so every ^FO position below is
            // offset from it.
            label += "^XA";
            label += "^CF,0,0,0";
            label += "^PR12";
            label += "^MD30";
            label += "^PW800";
            label += "^PON";
            label += "^CI13";
            label += "^LH0,20";

            // Two horizontal boxes of height 2 act as rules under the sender block and under the
            // recipient block.
            label += "^FO12,139^GB753,2,2^FS";
            label += "^FO12,405^GB777,2,2^FS";

            //From - sender address   
            label += "^FO32,10^AdN,0,0^FWN^FH^FD" + s.Phone.Number + "^FS";
            label += "^FO32,28^AdN,0,0^FWN^FH^FD" + s.ContactName + "^FS";
            label += "^FO32,46^AdN,0,0^FWN^FH^FD" + s.CompanyName + "^FS";
            label += "^FO32,64^AdN,0,0^FWN^FH^FD" + s.Address1 + "^FS";
            label += "^FO32,82^AdN,0,0^FWN^FH^FD" + s.Address2 + "^FS";
            label += "^FO32,100^AdN,0,0^FWN^FH^FD" + s.City + ", " + s.State + " " + s.Zip + "^FS";
            label += "^FO32,118^AdN,0,0^FWN^FH^FD" + s.Country + "^FS";

            //****************************************************************************
            //To - recipient
            label += "^FO32,149^A0N,38,38^FWN^FH^FD" + r.ContactName + "^FS";
            label += "^FO32,191^A0N,38,38^FWN^FH^FD" + r.CompanyName + "^FS";
            label += "^FO32,233^A0N,38,38^FWN^FH^FD" + r.Address1 + "^FS";
            label += "^FO32,275^A0N,38,38^FWN^FH^FD" + r.Address2 + "^FS";
            label += "^FO32,317^A0N,43,40^FWN^FH^FD" + r.City + " " + r.State + " " + r.Zip + "^FS";
            label += "^FO32,359^A0N,21,21^FWN^FH^FD" + r.Phone.Number + "^FS";

            // The banner text is fixed and appears on every error label built here.
            label += "^FO32,416^A0N,107,96^FWN^FH^FDERROR:^FS";
            label += "^FO32,550^A0N,107,96^FWN^FH^FDDO NOT SHIP^FS";

            // Only the first reply message is printed, and its text is not escaped.
            label += "^FO32,684^A0N,28,28^FWN^FH^FDError Msg: " + sr.Messages[0].Text + "^FS";
            label += "^FO32,724^A0N,28,28^FWN^FH^FDService: " + sh.Service.ToString() + "^FS";

            // Under ^FH, an underscore in the data starts a hex escape, so each literal underscore
            // is written as _5F, the hex code of the underscore itself. The reference "A_B"
            // therefore prints as "A_B".
            label += "^FO32,764^A0N,28,28^FWN^FH^FDRef: " + sh.References.CustomerReference.Replace("_", "_5F") + "^FS";
            // ^BC draws a Code 128 barcode of the customer reference, with interpretation lines
            // turned off.
            label += "^FO32,804^BY2,3^BCN,100,N,N,N^FWN^FD" + sh.References.CustomerReference.Replace("_", "_5F") + "^FS"; //Barcode to customer reference
            label += "^FO32,914^A0N,28,28^FWN^FH^FDInv: " + sh.References.InvoiceNumber.Replace("_", "_5F") + "^FS";
            label += "^FO32,954^A0N,28,28^FWN^FH^FDPO: " + sh.References.PONumber.Replace("_", "_5F") + "^FS";

            // ^PQ1 prints one copy, and ^XZ closes the format.
            label += "^PQ1";
            label += "^XZ";

            return label;

        }

        /// <summary>
        /// Maps a label type to a file extension. Any type not listed returns "".
        /// </summary>
        private string GetLabelFileExtension(PriraVik.BusinessObjects.Shipping.LabelTypes labelType)
        {
            string ext = "";
            switch (labelType)
            {
                // For the DIB, PDF and PNG families, the sized variants encode the size as two
                // characters followed by a family letter: D for DIB, P for PDF and L for PNG. For
                // example, PDF4x6 gives ".46P".
                case LabelTypes.DIB:
                    ext = ".DIB";
                    break;
                case LabelTypes.DIB4x675:
                    ext = ".4QD";
                    break;
                case LabelTypes.DIB4x6:
                    ext = ".46D";
                    break;
                case LabelTypes.DIB4x8:
                    ext = ".48D";
                    break;
                case LabelTypes.DIB4x9:
                    ext = ".49D";
                    break;

                // The Eltron and Zebra types use their model number as the extension, for example
                // Zebra288 gives ".288".
                case LabelTypes.Eltron199:
                    ext = ".199";
                    break;
                case LabelTypes.Eltron299:
                    ext = ".299";
                    break;
                case LabelTypes.Eltron399:
                    ext = ".399";
                    break;
                case LabelTypes.Eltron499:
                    ext = ".499";
                    break;

                // The unsized PDF and PNG types use the plain extensions ".PDF" and ".PNG", while
                // DIB uses ".DIB".
                case LabelTypes.PDF:
                    ext = ".PDF";
                    break;
                case LabelTypes.PDF4x675:
                    ext = ".4QP";
                    break;
                case LabelTypes.PDF4x6:
                    ext = ".46P";
                    break;
                case LabelTypes.PDF4x8:
                    ext = ".48P";
                    break;
                case LabelTypes.PDF4x9:
                    ext = ".49P";
                    break;

                case LabelTypes.PNG:
                    ext = ".PNG";
                    break;
                case LabelTypes.PNG4x675:
                    ext = ".4QL";
                    break;
                case LabelTypes.PNG4x6:
                    ext = ".46L";
                    break;
                case LabelTypes.PNG4x8:
                    ext = ".48L";
                    break;
                case LabelTypes.PNG4x9:
                    ext = ".49L";
                    break;

                case LabelTypes.Zebra188:
                    ext = ".188";
                    break;
                case LabelTypes.Zebra288:
                    ext = ".288";
                    break;
                case LabelTypes.Zebra388:
                    ext = ".388";
                    break;
                case LabelTypes.Zebra488:
                    ext = ".488";
                    break;

                // Any label type not listed above, including values added to the enum later,
                // returns an empty extension.
                default:
                    ext = "";
                    break;
            }
            return ext;
        }
    }
}
