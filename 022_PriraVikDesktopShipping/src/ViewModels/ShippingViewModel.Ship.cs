using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.BusinessObjects;
using ReturnType = PriraVik.BusinessObjects.Shipping.ReturnType;
using Hazardous = PriraVik.Desktop.Shipping.Models.Hazardous;
using IShippingIntegration = PriraVik.Shipping.Integration.IShippingIntegration;
using Unity;
using Dimensions = PriraVik.BusinessObjects.Shipping.Dimensions;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    /// <summary>
    /// Shipping the shipment on screen: the shipment is built from the screen's values, checked,
    /// and handed to the shipping engine the transaction store holds, between the selected Link
    /// integration's hooks. The engine announces the result (AfterShipmentEventEvent), which
    /// CaptureShipmentTrackingNumber takes up.
    /// </summary>
    public partial class ShippingViewModel
    {
        /// <summary>
        /// The shipment as the screen shows it: sender, recipient, one package with its weight,
        /// dimensions and references, the service, the special services and, for a shipment
        /// abroad, the international part.
        /// </summary>
        internal Shipment BuildShipment()
        {
            var s = new Shipment();
            s.ID = CurrentShipmentID;
            s.IntegrationID = _IntegrationID ?? "";
            if (_AlternateReturn != null) s.AlternateReturnAddress = _AlternateReturn;
            s.Service = _ServiceType;
            if (_PackageType is PackageTypes) s.PackageType = (PackageTypes)_PackageType;
            s.ShipDate = ShipDate == DateTime.MinValue ? DateTime.Now : ShipDate;
            s.PackageCount = 1;

            if (CurrentSender != null)
            {
                s.Sender.ID = CurrentSender.Name;
                s.Sender.AccountNumber = CurrentSender.AccountNumber;
                s.Sender.ContactName = CurrentSender.Contact;
                s.Sender.CompanyName = CurrentSender.Company;
                s.Sender.Address1 = CurrentSender.Address1;
                s.Sender.Address2 = CurrentSender.Address2;
                s.Sender.City = CurrentSender.City;
                s.Sender.State = CurrentSender.State;
                s.Sender.Zip = CurrentSender.PostalCode;
                s.Sender.Country = CurrentSender.Country;
            }

            if (Recipient != null)
            {
                s.Recipient.ContactName = Recipient.ContactName;
                s.Recipient.CompanyName = Recipient.CompanyName;
                s.Recipient.Address1 = Recipient.Address1;
                s.Recipient.Address2 = Recipient.Address2;
                s.Recipient.City = Recipient.City;
                s.Recipient.State = Recipient.State;
                s.Recipient.Zip = Recipient.PostalCode;
                s.Recipient.Country = Recipient.Country;
                s.Recipient.Residential = Recipient.Residential;
                s.Recipient.Phone = new Phone { Number = Recipient.PhoneNumber ?? "" };
            }
            // The department reference (field 38) is the sender's, where the engines read it.
            s.Sender.Department = _Department ?? "";

            var p = new Package();
            p.Weight = Weight ?? 0;
            p.WeightType = WeightType;
            p.NumberOfPackages = 1;
            if (Dimensions != null) p.Dimensions = Dimensions.CloneObject();
            p.References.CustomerReference = _Reference;
            p.References.PONumber = _PONumber;
            p.References.InvoiceNumber = _InvoiceNumber;
            s.Packages.Add(p);

            s.SpecialService = ShipmentSpecialServices.Services;
            s.SpecialService.DeliveryInstructions.IsEnabled = !string.IsNullOrEmpty(s.SpecialService.DeliveryInstructions.Instructions);
            s.SpecialService.OneRate.IsEnabled = OneRateEnabled && OneRate;
            SetHazMatAndPreassignedNumber(s, p);
            TryLoad<IPrinterSettings>(k => SetLabelPrinter(s.PrinterSettings.LabelPrinter, k.Printers));
            if (IsInternational)
                s.International = International.GetInternationalObject();
            if (IsInternational && _Commodities != null) s.International.Commodities.Items.AddRange(_Commodities.Select(k => new PriraVik.Desktop.Shipping.Models.Commodity(k, _Countries).GetItem()));
            if (IsInternational)
            {
                s.International.TotalCustomsValue.Amount = s.International.Commodities.TotalCommodityValueAmount;
                s.International.DutiesTaxesPayment = new DutyTaxPayment { PaymentType = _InternationalPaymentType, AccountNumber = DutiesTaxesAccountNumber ?? "" };
                s.International.B13a.FilingOptions = _B13AFilingOption;
                s.International.B13a.ExportStatementData = _ExportStatementData ?? "";
                s.International.B13a.ExportPermitNumber = _CanadianExportPermit ?? "";
            }
            s.Payment.PaymentType = _PaymentType;
            s.Payment.AccountNumber = _AccountNumber ?? "";
            if (TabLTLSelected) BuildLTL(s);
            return s;
        }

        /// <summary>
        /// The hazmat and preassigned tracking number dialogs' values, on the shipment and its
        /// package, where the engines read them.
        /// </summary>
        private void SetHazMatAndPreassignedNumber(Shipment s, Package p)
        {
            Hazardous h = ShipmentSpecialServices.HazMat;
            s.SpecialService.HazardousMaterials.IsEnabled = h != null && h.IsEnabled;
            if (s.SpecialService.HazardousMaterials.IsEnabled)
                p.SpecialServices.HazardousMaterials = new HazMatPackageLevel { IsEnabled = true, HazmatItems = h.Items.Select(k => (PriraVik.BusinessObjects.HazardousItem)k).ToList(), OfferorName = h.OfferorName, EmergancyContactName = h.OfferorName,
                    SignatoryName = h.SignatoryName, EmergencyPhoneNumber = new Phone { Number = h.Telephone ?? "" }, PrintOP900 = h.PrintOP900, PackageQuantityAndType = h.PackageQuantityAndType };
            if (ShipmentSpecialServices.PreassignedTrackingNumber != null)
                p.SpecialServices.PreassignedTrackingNumber = ShipmentSpecialServices.PreassignedTrackingNumber;
        }

        /// <summary>
        /// The label printer as the printer setup saved it: its queue and path, the folder labels
        /// are saved to, and whether labels are printed, saved or both.
        /// </summary>
        private static void SetLabelPrinter(LabelPrinter l, PriraVik.Client.Infrastructure.Settings.Printers saved)
        {
            if (saved == null) return;
            l.IsEnabled = true;
            l.QueueName = saved.LabelPrinterQueueName;
            l.SystemPrintQueue = saved.LabelPrinterQueue;
            l.PrinterUNC = string.IsNullOrEmpty(saved.LabelPrintUNCPath) ? saved.LabelPrinterUNC : saved.LabelPrintUNCPath;
            l.LocalSaveFilePath = saved.LabelSaveUNCPath ?? "";
            l.PrintOrSaveType = saved.LabelSavePrintType;
            l.CustomLabelEnabled = saved.CustomLabelUNCEnabled;
            // The label format asked of the carrier: the saved printer type of the same name, the
            // Zebra x90 models taking their x88 labels (as 113's printers map them).
            LabelTypes type;
            if (Enum.TryParse(saved.LabelPrinterType.MemberName().Replace("90", "88"), out type)) l.LabelType = type;
        }

        /// <summary>
        /// The freight tab's shipment: its service, payor, billing address, line items, special
        /// services and bill of lading.
        /// </summary>
        private void BuildLTL(Shipment s)
        {
            s.Service = _LTLServiceType;
            LTLShipment l = s.LTL;
            l.IsEnabled = true;
            l.PayorRoleType = LTLPayorRoleType;
            l.ShipmentTerms = LTLPaymentType;
            if (LTL.BillingAddress != null) l.BillingAddress = LTL.BillingAddress;
            else if ((LTL.ShippingAddress ?? CurrentSender) != null) l.BillingAddress = LTLShipperBillingAddress(LTL.ShippingAddress ?? CurrentSender);
            l.LineItems = LTLLineItems.ToList();
            l.SpecialServices = LTLSpecialServices;
            l.BOLFormat = LTLBOLType;
            l.BOLNumber = LTLBOLNumber;
            l.BOLNumberOfCopies = LTLBOLNumberOfCopies;
            l.ShipperNumber1 = LTLShipperNumber1;
            l.ShipperNumber2 = LTLShipperNumber2;
            l.ExcessLiabilityAmount = LTLExcessLiabilityAmount ?? 0;
            l.GoodsType = _LTLGoodsType;
            l.TotalHandlingUnits = LTLTotalHandlingUnits;
        }

        /// <summary>
        /// The shipper's freight billing address, as 021's MapLTLBillingAddress fills it: the first
        /// additional account's number and billing address (its shipping address where a field is
        /// empty), else the sender's own address with its LTL account.
        /// </summary>
        private static RecipientAddress LTLShipperBillingAddress(Sender s)
        {
            if (s.AdditionalAccounts == null || s.AdditionalAccounts.Count < 1)
                return new RecipientAddress { AccountNumber = s.LTLAccountNumber ?? "", CompanyName = s.Company, Address1 = s.Address1, City = s.City, State = s.State, Zip = s.PostalCode, Country = s.Country };
            AdditionalAccount a = s.AdditionalAccounts[0];
            Func<Func<Address, string>, string> pick = f => (new[] { a.BillingAddress, a.ShippingAddress }.Where(k => k != null).Select(f).FirstOrDefault(k => !string.IsNullOrEmpty(k)) ?? "").Trim();
            return new RecipientAddress { AccountNumber = a.AccountNumber, CompanyName = pick(k => k.Company), Address1 = pick(k => k.Address1), City = pick(k => k.City),
                State = pick(k => k.State).ToUpper(), Zip = pick(k => k.PostalCode), Country = pick(k => k.Country).ToUpper() };
        }

        /// <summary>The recipient's country differs from the sender's.</summary>
        private bool IsInternational
        {
            get
            {
                return CurrentSender != null && Recipient != null
                    && !string.IsNullOrEmpty(CurrentSender.Country) && !string.IsNullOrEmpty(Recipient.Country)
                    && CurrentSender.Country != Recipient.Country;
            }
        }

        /// <summary>
        /// What keeps the shipment from being shipped, one reason a line; empty when it can ship.
        /// </summary>
        internal List<string> ValidateShipment(Shipment s)
        {
            var errors = new List<string>();
            if (s.Service == ServiceType.NONE) errors.Add("Select a service.");
            if (string.IsNullOrWhiteSpace(s.Recipient.ContactName) && string.IsNullOrWhiteSpace(s.Recipient.CompanyName))
                errors.Add("The recipient needs a contact or company name.");
            if (string.IsNullOrWhiteSpace(s.Recipient.Address1)) errors.Add("The recipient needs an address.");
            if (string.IsNullOrWhiteSpace(s.Recipient.City)) errors.Add("The recipient needs a city.");
            if (string.IsNullOrWhiteSpace(s.Recipient.Country)) errors.Add("The recipient needs a country.");
            if (s.LTL.IsEnabled)
            {
                if (s.LTL.LineItems.Count == 0) errors.Add("Add a line item.");
            }
            else if (s.Packages.Count == 0 || s.Packages.Any(k => k.Weight <= 0)) errors.Add("Enter the package weight.");
            if (string.IsNullOrWhiteSpace(s.Sender.ID) && string.IsNullOrWhiteSpace(s.Sender.AccountNumber))
                errors.Add("Select a sender.");
            return errors;
        }

        /// <summary>
        /// Ships the shipment on screen through the shipping engine, or, after a package was asked
        /// for from the shipping history, adds it to that open shipment. The reasons it cannot
        /// ship, or the engine's error, go to the status bar; a freight shipment that ships asks
        /// for its freight pickup.
        /// </summary>
        private void Ship()
        {
            if (_ShipmentBeingProcessed) return;
            Shipment s = BuildShipment();
            bool proceed = true;
            IShippingIntegration integration = _Integration;
            if (integration != null) integration.BeforeShipmentTakenFromScreen(ref s, ref proceed);
            if (!proceed) return;
            List<string> errors = ValidateShipment(s);
            if (errors.Count > 0)
            {
                UpdateShipmentStatusMessage(string.Join(" ", errors));
                return;
            }
            IShippingEngine engine = ResolveShippingEngine();
            if (engine == null) return;
            _ShipmentBeingProcessed = true;
            try
            {
                UpdateShipmentStatusMessage("Shipping");
                ShipmentReply reply;
                if (_AddPackageFromShippingHistory)
                {
                    Package package = s.Packages[0];
                    if (integration != null) integration.BeforeAddPackageToShipment(ref s, ref package, ref proceed);
                    if (!proceed) return;
                    reply = engine.AddPackage(s, CurrentShipmentID, ++_LANNEVELPackageNumber, _LANNEVELMasterTrackingNumber);
                    if (integration != null) integration.AfterAddPackageToShipment(s, reply, _LANNEVELPackageNumber);
                }
                else
                {
                    if (integration != null) integration.BeforeCreateShipment(ref s, ref proceed);
                    if (!proceed) return;
                    reply = engine.CreateShipment(s);
                    if (integration != null) integration.AfterCreateShipment(s, reply);
                }
                if (reply == null || reply.Error)
                {
                    var m = reply == null || reply.Messages == null ? null : reply.Messages.FirstOrDefault();
                    UpdateShipmentStatusMessage("Ship failed: " + (m == null ? "" : m.Text));
                }
                else
                {
                    if (!_AddPackageFromShippingHistory) NextOpenShipIndex(s.ID);
                    UpdateShipmentStatusMessage("Shipment complete");
                    if (s.LTL.IsEnabled && LTLPickup.IsEnabled) RequestLTLPickup(s);
                }
            }
            catch (Exception e)
            {
                UpdateShipmentStatusMessage("Ship failed: " + e.Message);
            }
            finally
            {
                _ShipmentBeingProcessed = false;
            }
        }

        /// <summary>
        /// The Returns tab's return with the multi-piece form's packages, made as the batch's
        /// ProcessReturn makes one: from the customer (the tab's sender) back to the shipper, through
        /// the engine of its return type (a printed label, an emailed label or a return tag).
        /// </summary>
        internal void ShipReturn(List<Models.LANNEVELPackage> packages)
        {
            Returns form = ReturnItem;
            if (packages.Count == 0) return;
            var s = new Shipment { ID = CurrentShipmentID, ShipmentType = ShipmentType.Return, ConfirmShipmentAfterProcess = false };
            s.ShipDate = ShipDate < DateTime.Today ? DateTime.Today : ShipDate;
            s.PackageCount = packages.Count;
            var r = s.Returns;
            r.IsEnabled = true;
            r.ServiceType = form.ServiceType;
            r.PackageType = form.PackageType == BusinessObjects.Shipping.PackageTypes.NONE ? BusinessObjects.Shipping.PackageTypes.YourPackaging : form.PackageType;
            r.Sender = form.Sender.CloneObject();
            if (string.IsNullOrWhiteSpace(r.Sender.Country)) r.Sender.Country = "US";
            r.Recipient = form.Recipient.IsEmpty() ? ReturnRecipient() : form.Recipient.CloneObject();
            string account = CurrentSender == null ? "" : CurrentSender.AccountNumber;
            if (string.IsNullOrWhiteSpace(r.Sender.AccountNumber)) r.Sender.AccountNumber = account;
            if (string.IsNullOrWhiteSpace(r.Recipient.AccountNumber)) r.Recipient.AccountNumber = account;
            r.PaymentType.PaymentType = BusinessObjects.Shipping.PaymentTypes.Sender;
            r.PaymentType.Carrier = r.ServiceType == ServiceType.SmartPostReturns ? CarrierType.Ground : CarrierType.Express;
            r.References.CustomerReference = _ReferenceReturn ?? "";
            r.References.PONumber = _PONumberReturn ?? "";
            r.References.InvoiceNumber = _InvoiceNumberReturn ?? "";
            r.References.RMANumber = _RMAReturn ?? "";
            r.International.IsEnabled = form.International;
            r.Packages.AddRange(packages.Select(ToPackage));
            // As the batch does, a package without references takes the tab's: 033 sends and
            // saves each package's own.
            foreach (Package p in r.Packages)
            {
                if (string.IsNullOrEmpty(p.References.CustomerReference)) p.References.CustomerReference = r.References.CustomerReference;
                if (string.IsNullOrEmpty(p.References.PONumber)) p.References.PONumber = r.References.PONumber;
                if (string.IsNullOrEmpty(p.References.InvoiceNumber)) p.References.InvoiceNumber = r.References.InvoiceNumber;
                if (string.IsNullOrEmpty(p.References.RMA)) p.References.RMA = r.References.RMANumber;
            }
            TryLoad<IPrinterSettings>(k => SetLabelPrinter(s.PrinterSettings.LabelPrinter, k.Printers));

            ShipmentReply reply;
            ITransactionStore store = _container.Resolve<ITransactionStore>();
            if (form.ReturnType == ReturnType.Print && store.ResolveTransacationProvider(typeof(IPrintedReturn)) is IPrintedReturn printed)
            {
                // A printed return goes out with the return's own payment, recipient and references.
                r.PrintedLabel.IsEnabled = r.PaymentType.IsEnabled = r.Recipient.IsEnabled = r.References.IsEnabled = true;
                s.Payment.IsEnabled = s.Recipient.IsEnabled = s.References.IsEnabled = false;
                reply = r.Packages.Count > 1 && IsWebServices(printed) ? ShipReturnEachPackage(s, printed) : printed.CreateReturn(s);
            }
            else if (form.ReturnType == ReturnType.EmailLabel && store.ResolveTransacationProvider(typeof(IEmailLabel)) is IEmailLabel email)
            {
                // As the batch does, the web services engine takes an e-mailed label of one package.
                if (packages.Count > 1 && IsWebServices(email))
                {
                    UpdateShipmentStatusMessage("The LANNEVEL with EMail Returns is not supported.");
                    return;
                }
                r.EmailLabels.IsEnabled = true;
                r.EmailLabels.EmailLabelTo = form.EmailLabelTo ?? "";
                email.WebServiceSettings = _webServiceSettings;
                reply = email.CreateEmailLabel(s);
            }
            else if (form.ReturnType == ReturnType.ReturnTag && store.ResolveTransacationProvider(typeof(IReturnTag)) is IReturnTag tag)
            {
                // As the batch does, the web services engine takes a return tag of one package.
                if (packages.Count > 1 && IsWebServices(tag))
                {
                    UpdateShipmentStatusMessage("The LANNEVEL with Return Tags is not supported.");
                    return;
                }
                r.ReturnTags.IsEnabled = true;
                tag.WebServiceSettings = _webServiceSettings;
                reply = tag.CreateTag(s);
            }
            else
            {
                UpdateShipmentStatusMessage(form.ReturnType == ReturnType.None ? "Select a return type." : "The return shipping service is missing, please verify the module is in the framework.");
                return;
            }
            if (reply == null || reply.Error)
            {
                var m = reply == null || reply.Messages == null ? null : reply.Messages.FirstOrDefault();
                UpdateShipmentStatusMessage("Return failed: " + (m == null ? "" : m.Text));
                return;
            }
            NextOpenShipIndex(s.ID);
            UpdateShipmentStatusMessage("Return complete");
        }

        /// <summary>
        /// A printed return of several packages on the web services engine, whose request holds one
        /// package: one return a package, as the batch's return sends them; an error stops the rest.
        /// </summary>
        private static ShipmentReply ShipReturnEachPackage(Shipment s, IPrintedReturn printed)
        {
            List<Package> all = s.Returns.Packages;
            ShipmentReply reply = null;
            foreach (Package p in all)
            {
                s.Returns.Packages = new List<Package> { p };
                reply = printed.CreateReturn(s);
                if (reply == null || reply.Error) break;
            }
            s.Returns.Packages = all;
            return reply;
        }

        /// <summary>A return engine of the web services, told apart by its type name as the batch does.</summary>
        private static bool IsWebServices(object engine)
        {
            return engine.GetType().FullName.Contains("WebServices");
        }

        /// <summary>A return goes back to the shipper: the current sender.</summary>
        private RecipientAddress ReturnRecipient()
        {
            var c = CurrentSender ?? new Sender();
            return new RecipientAddress { ContactName = c.Contact, CompanyName = c.Company, Address1 = c.Address1, Address2 = c.Address2, City = c.City,
                State = c.State, Zip = c.PostalCode, Country = c.Country, AccountNumber = c.AccountNumber,
                Phone = new Phone { Number = c.PhoneNumber == null ? "" : c.PhoneNumber.PhoneNumber } };
        }

        /// <summary>
        /// Asks for the freight pickup of the freight shipment just shipped (the pickups module
        /// answers with CreateLTLPickupReplyEvent).
        /// </summary>
        private void RequestLTLPickup(Shipment s)
        {
            var p = new CreateLTLPickupEventPayload();
            p.Shipment = s;
            p.PickupDate = LTLPickup.PickupDate;
            p.ReadyTime = LTLPickup.ReadyTime;
            p.CloseTime = LTLPickup.CloseTime;
            p.ContactName = LTLPickup.ContactName;
            p.Email = LTLPickup.Email;
            p.PhoneNumber = new Phone { Number = LTLPickup.Phone };
            p.Remarks = LTLPickup.Remarks;
            _EventAggregator.GetEvent<CreateLTLPickupEvent>().Publish(p);
        }

        /// <summary>
        /// The selected Link integration whose hooks the screen calls: the wizard's when the
        /// selected integration is a wizard (the base integration when the wizard cannot be
        /// had), else an enabled shipping integration, else none.
        /// </summary>
        private IShippingIntegration _Integration
        {
            get
            {
                ISelectedIntegration integration = _container.Resolve<ISelectedIntegration>();
                if (integration == null) return null;
                if (integration.IsWizard)
                {
                    try
                    {
                        return _container.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.IShippingIntegrationWizard>() as IShippingIntegration;
                    }
                    catch (Exception)
                    {
                        return _baseIntegration;
                    }
                }
                return integration.IsIntegrationEnabled ? integration.Integration as IShippingIntegration : null;
            }
        }
    }
}
