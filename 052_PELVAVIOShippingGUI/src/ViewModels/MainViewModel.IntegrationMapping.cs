/*
 * Turns objects handed over by an integration into the main view model's shipment, package and
 * article data. A list of integration shipments is mapped into one business Shipment: the first
 * element supplies header data, addresses, payment, service and returns, while every element adds
 * packages and articles. Packages are merged according to the first element's MappingStrategy, and
 * articles are attached to packages by sequence number. SetIntegrationObject switches on the type
 * of the first list element to replace screen packages, add articles, or clear the screen and load
 * a mapped shipment, firing integration before and after events around each update. The sender
 * address found during mapping is kept in BatchSender so that later calls with the same sender ID
 * reuse it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure;
using DTOs = PriraVik.BusinessObjects.PELVAVIO;
using BOs = PriraVik.BusinessObjects;
using System.Xml.Serialization;
using PELVAVIO.Shipping.GUI.Models;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.GUI.Events;
using Unity;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    public partial class MainViewModel : ViewModelBase, PELVAVIO.Shipping.GUI.ViewModels.IMainViewModel, PELVAVIO.Shipping.BusinessObjects.Services.IBatchHelper
    {
        #region Integration Helpers
        /// <summary>
        /// Header data comes only from the first element. When that element carries totals, its
        /// package list is first replaced by one synthetic package. Packages from all elements are
        /// then merged, and articles are hung onto them by PackageNumber. Service, payment account
        /// and returns come last, because they depend on the resolved addresses and invoice
        /// currency.
        /// </summary>
        public BusinessObjects.Shipment MapPELVAVIOIntegrationObjectsToShipment(List<object> o)
        {
            // Every element must be a PELVAVIOIntegrationShipment, because later loops cast each
            // one. Only the first element is type-checked here, and an empty or null list throws.
            if (o == null || o.Count <= 0 || (o[0] as PELVAVIOIntegrationShipment) == null) { throw new Exception("Error mapping Integration object.  Object list is null or not the correct type"); }
            BusinessObjects.Shipment s = new BusinessObjects.Shipment();
            PELVAVIOIntegrationShipment firstShipment = (PELVAVIOIntegrationShipment)o[0];
            s = ((o[0] as BusinessObjects.Shipment)).CloneObject();
            // A non-empty address is kept and enabled. An empty address that still has an ID is
            // replaced by the address GetAddress returns for that ID and role. An empty address
            // with no ID is left as it is.
            if (s.Receiver != null && !s.Receiver.IsEmpty) s.Receiver.Enabled = true; else if (s.Receiver != null && !String.IsNullOrEmpty(s.Receiver.ID)) s.Receiver = new Address(GetAddress(s.Receiver.ID, BOs.Enums.PELVAVIOAddressTypes.Receiver));
            if (s.Sender != null && !s.Sender.IsEmpty) s.Sender.Enabled = true; else if (s.Sender != null && !String.IsNullOrEmpty(s.Sender.ID))
            {
                // A BatchSender that is not empty and has the same ID is reused without a lookup.
                // Otherwise the looked-up address becomes the new BatchSender for later calls.
                // Both paths share one object, so later changes to s.Sender in this method, such
                // as AddressType or Enabled, also change BatchSender.
                if (BatchSender != null && !BatchSender.IsEmpty && s.Sender.ID == BatchSender.ID)
                {
                    s.Sender = BatchSender;
                }
                else
                {
                    s.Sender = new Address(GetAddress(s.Sender.ID, BOs.Enums.PELVAVIOAddressTypes.Sender));
                    BatchSender = s.Sender;
                }
            }
            if (s.Delivery != null && !s.Delivery.IsEmpty) s.Delivery.Enabled = true; else if (s.Delivery != null && !String.IsNullOrEmpty(s.Delivery.ID)) s.Delivery = new Address(GetAddress(s.Delivery.ID, BOs.Enums.PELVAVIOAddressTypes.Delivery));
            if (s.Pickup != null && !s.Pickup.IsEmpty) s.Pickup.Enabled = true; else if (s.Pickup != null && !String.IsNullOrEmpty(s.Pickup.ID)) s.Pickup = new Address(GetAddress(s.Pickup.ID, BOs.Enums.PELVAVIOAddressTypes.Pickup));
            // Roles are stamped after the lookups, so replaced addresses also end up with the role
            // of the slot they occupy.
            if (s.Pickup != null) s.Pickup.AddressType = BusinessObjects.Enums.PELVAVIOAddressTypes.Pickup;
            if (s.Delivery != null) s.Delivery.AddressType = BusinessObjects.Enums.PELVAVIOAddressTypes.Delivery;
            if (s.Sender != null) s.Sender.AddressType = BusinessObjects.Enums.PELVAVIOAddressTypes.Sender;
            if (s.Receiver != null) s.Receiver.AddressType = BusinessObjects.Enums.PELVAVIOAddressTypes.Receiver;

            CheckCIUserProfileItems(s.CommercialInvoice);
            // Pickup, Sender, Delivery and Receiver must be non-null by this point, because these
            // lines dereference them without checks. An empty pickup takes the sender's country
            // and an empty delivery takes the receiver's country, and both are switched off.
            if (s.Pickup.IsEmpty) { s.Pickup.Enabled = false; s.Pickup.Country = s.Sender.Country; }
            if (s.Delivery.IsEmpty) { s.Delivery.Country = s.Receiver.Country; s.Delivery.Enabled = false; }
            // This pass runs after the defaults above. Any address that is still disabled but for
            // which AddressHasData reports data is switched back on.
            if (s.Delivery != null && !s.Delivery.Enabled && s.Delivery.AddressHasData) s.Delivery.Enabled = true;
            if (s.Pickup != null && !s.Pickup.Enabled && s.Pickup.AddressHasData) s.Pickup.Enabled = true;
            if (s.Sender != null && !s.Sender.Enabled && s.Sender.AddressHasData) s.Sender.Enabled = true;
            if (s.Receiver != null && !s.Receiver.Enabled && s.Receiver.AddressHasData) s.Receiver.Enabled = true;
            // Any ConsignmentNumber other than null or "" counts as preassigned.
            s.PreAssignedConsignmentNumber = !String.IsNullOrEmpty(s.ConsignmentNumber) ? true : false;
            // Currency is resolved before the articles are processed, because each article's
            // ItemValue later falls back to this invoice currency.
            if (s.InvoiceValue == null) s.InvoiceValue = new PELVAVIOMoney();
            DTOs.CountryCurrency defaultCurrency = GetDefaultCurrency();
            MapIntegrationCurrency(s.InvoiceValue, defaultCurrency);
            // The totals path replaces the first element's packages with one package that stands
            // for TotalCount identical pieces. Example: TotalVolume 0.05, TotalCount 2 and
            // TotalWeight 10 give a per-piece volume of 0.025 and a cube root of about 0.2924.
            // Times 100 and rounded up, each side is 30, and the weight is 5 per piece.
            if (firstShipment.TotalWeight != null || firstShipment.TotalVolume != null)
            {
                int pcnt = 1;
                // A null TotalCount means one piece.
                if (firstShipment.TotalCount != null) pcnt = (int)(firstShipment.TotalCount);
                PELVAVIOIntegrationShipment sh = (PELVAVIOIntegrationShipment)o[0];
                sh.ShipmentPackages = new List<PELVAVIOIntegrationPackage>();
                PELVAVIOIntegrationPackage package = new PELVAVIOIntegrationPackage();
                if (firstShipment.TotalVolume != null)
                {
                    double perItemVolume = Convert.ToDouble(firstShipment.TotalVolume.Value);
                    perItemVolume = perItemVolume / pcnt; // Make the volume the volume per package
                    double cubeRoot = Math.Pow(perItemVolume, (1.0 / 3.0));// Get the cube root of the volume
                    int side = Convert.ToInt32(Math.Ceiling(cubeRoot * 100));// make it centimeters
                    package.Height = side;// Set height
                    package.Length = side;// set length
                    package.Width = side;// set width
                }
                if (firstShipment.TotalWeight != null)
                {
                    package.Weight = firstShipment.TotalWeight.Value / pcnt; // Set the weight
                }
                package.SequenceNumber = 1;
                package.Quantity = pcnt;

                // The reference falls back to the shipment's trimmed Reference, or to an empty
                // string when that is null.
                if (string.IsNullOrEmpty(sh.TotalPackageReference)) package.Reference = (sh.Reference ?? "").Trim();
                else package.Reference = sh.TotalPackageReference.Trim();

                if (string.IsNullOrEmpty(sh.TotalPackagePackagingType)) package.PackageType = "BOX";
                else package.PackageType = sh.TotalPackagePackagingType.Trim();

                sh.ShipmentPackages.Add(package);

                // The first element keeps the synthetic package, and every other element's
                // packages are emptied. Every non-null article in every element is pointed at
                // package 1 to match the synthetic package's SequenceNumber.
                for (int i = 0; i < o.Count; i++)
                {
                    PELVAVIOIntegrationShipment cs = ((PELVAVIOIntegrationShipment)o[i]);
                    if (i > 0) cs.ShipmentPackages = new List<PELVAVIOIntegrationPackage>();
                    if (cs.ShipmentArticles != null)
                    {
                        foreach (PELVAVIOIntegrationArticle A in cs.ShipmentArticles)
                        {
                            if (A != null) A.PackageNumber = 1; // Assign all articles to package 1 seq.
                        }
                    }
                }
            }
            // Only packages whose isValid is true take part. All keeps every package.
            // SequenceNumber keeps the first package per IntegrationPackageSequenceNumber, and
            // UniqueReference keeps the first per Reference. UniqueTraits keeps the first per
            // weight, case-insensitive reference, all three dimensions and quantity. A strategy
            // value outside these cases adds nothing.
            List<Package> newiList = new List<Package>();
            foreach (object oit in o)
            {
                PELVAVIOIntegrationShipment iShip = (PELVAVIOIntegrationShipment)oit;
                if (iShip.ShipmentPackages != null)
                {
                    foreach (PELVAVIOIntegrationPackage p in iShip.ShipmentPackages)
                    {
                        if (p.isValid)
                        {
                            BusinessObjects.Package myPackage = p.GetPackage();
                            switch (firstShipment.MappingStrategy)
                            {
                                case IntegrationPackageMappingApproach.All:
                                    newiList.Add(myPackage);
                                    break;
                                case IntegrationPackageMappingApproach.SequenceNumber:
                                    if (newiList.Count(k => k.IntegrationPackageSequenceNumber == myPackage.IntegrationPackageSequenceNumber) < 1) newiList.Add(myPackage);
                                    break;
                                case IntegrationPackageMappingApproach.UniqueReference:
                                    if (newiList.Count(k => k.Reference == myPackage.Reference) < 1) newiList.Add(myPackage);
                                    break;
                                case IntegrationPackageMappingApproach.UniqueTraits:
                                    if (newiList.Count(k => k.Weight == myPackage.Weight && k.Reference.ToUpper() == myPackage.Reference.ToUpper() && k.Dimensions.Length == myPackage.Dimensions.Length && k.Dimensions.Width == myPackage.Dimensions.Width && k.Dimensions.Height == myPackage.Dimensions.Height && k.Weight == myPackage.Weight && k.Quantity == myPackage.Quantity) < 1) newiList.Add(myPackage);
                                    break;
                            }
                        }
                    }
                }
            }
            // When no package survives, s keeps the packages copied from the first element, and no
            // articles are attached.
            if (newiList.Count > 0)
            {
                // Sorting makes Packages[0], the fallback target for articles, the package with
                // the lowest sequence number.
                newiList = newiList.OrderBy(k => k.IntegrationPackageSequenceNumber).ToList();
                s.Packages = newiList;
                List<PELVAVIOIntegrationArticle> ins = new List<PELVAVIOIntegrationArticle>();
                foreach (object oit in o)
                {
                    PELVAVIOIntegrationShipment iShip = (PELVAVIOIntegrationShipment)oit;
                    if (iShip.ShipmentArticles != null)
                    {
                        foreach (PELVAVIOIntegrationArticle A in iShip.ShipmentArticles)
                        {
                            A.NewUpLinkFailures();
                            // Values at or below 0.0001 count as unset and leave the stored totals
                            // alone. Example: ItemWeight 0.5 and Quantity 4 give a TotalWeight of
                            // 2. An ItemValue of 12.50 with Quantity 3 gives a CustomsValue of
                            // 37.50.
                            if (A.ItemWeight > 0.0001 && A.Quantity > 0)
                            {
                                A.TotalWeight = A.ItemWeight * A.Quantity;
                            }
                            if (A.ItemValue != null && A.ItemValue.Amount > 0.0001M && A.Quantity > 0)
                            {
                                A.CustomsValue.Amount = A.ItemValue.Amount * Convert.ToDecimal(A.Quantity);
                            }
                            // An article that appears more than once, as judged by Contains, is
                            // attached and currency-mapped only once. Its currency falls back to
                            // the invoice currency resolved above.
                            if (!ins.Contains(A))
                            {
                                ins.Add(A);
                                MapIntegrationCurrency(A.ItemValue, s.InvoiceValue.Currency);
                            }
                        }
                    }
                }
                if (s.Packages != null && s.Packages.Count > 0)
                {
                    foreach (PELVAVIOIntegrationArticle art in ins)
                    {
                        // A positive PackageNumber goes to the package with that sequence number.
                        // When no package matches, the article is only written to debug output and
                        // is dropped. A PackageNumber of zero or less goes to the first package.
                        if (art.PackageNumber > 0)
                        {
                            if (s.Packages.Count(k => k.IntegrationPackageSequenceNumber == art.PackageNumber) > 0)
                            {
                                BusinessObjects.Package newP = s.Packages.FirstOrDefault(kl => kl.IntegrationPackageSequenceNumber == art.PackageNumber);
                                newP.Articles.Add(art.GetCleanArticle());
                            }
                            else
                            {
                                System.Diagnostics.Debug.Print(("Not Added: " + art.PackageNumber));
                            }
                        }
                        else
                        {
                            s.Packages[0].Articles.Add(art.GetCleanArticle());
                        }
                    }
                }
            }

            // Make sure we have what we need for special services screens
            // In this version we will force the required PaymentType object to have the 
            // account data it needs.
            if (s.PaymentType.PaymentType == BusinessObjects.Enums.PaymentTypes.SENDER)
            {
                // The payer's account is copied from whichever address pays. Other payment types
                // leave AccountNumber and AccountType as they came in.
                s.PaymentType.AccountNumber = s.Sender.AccountNumber;
                s.PaymentType.AccountType = s.Sender.AccountType;
            }
            else if (s.PaymentType.PaymentType == BusinessObjects.Enums.PaymentTypes.RECIEVER)
            {
                s.PaymentType.AccountNumber = s.Receiver.AccountNumber;
                s.PaymentType.AccountType = s.Receiver.AccountType;
            }

            // An unknown or blank service code leaves an empty PELVAVIOServiceType rather than
            // null. The scroll flag is set on the view model's current Shipment, not on s.
            s.Service = GetServiceByCode(firstShipment.ServiceTypeName);
            Shipment.ScrollSpecialServicesToTop = true;
            if (s.Service == null) s.Service = new PELVAVIOServiceType();
            if (s.Returns != null && s.SpecialServices != null)
            {
                // The Returns flag and the ReturnShipment special service are kept in step both
                // ways, so enabling either one enables the other.
                if (s.Returns.Enabled)
                {
                    s.SpecialServices.ReturnShipment = new ReturnShipmentSpecialService();
                    s.SpecialServices.ReturnShipment.Enabled = true;
                }
                // If special service is set enable returns
                if (s.SpecialServices.ReturnShipment != null && s.SpecialServices.ReturnShipment.Enabled) s.Returns.Enabled = true;
            }
            // s.Returns must be non-null on this path. The return receiver defaults to a clone of
            // the pickup when the pickup has data, and otherwise to a clone of the sender.
            if (firstShipment.Returns != null && firstShipment.Returns.Enabled)
            {
                s.Returns.Enabled = true;
                if (s.Returns.Receiver == null) s.Returns.Receiver = new Address();
                if (s.Returns.Receiver.IsEmpty)
                {
                    if (!s.Pickup.IsEmpty)
                    {
                        s.Returns.Receiver = s.Pickup.CloneObject();
                        s.Returns.Receiver.Enabled = true;
                    }
                    else
                    {
                        s.Returns.Receiver = s.Sender.CloneObject();
                        s.Returns.Receiver.Enabled = true;
                    }
                }

                // Without its own service code, the return reuses the outbound service object. The
                // return invoice currency falls back to the outbound invoice currency.
                if (String.IsNullOrEmpty(s.Returns.ServiceTypeName))
                {
                    s.Returns.Service = s.Service;
                }
                else
                {
                    s.Returns.Service = GetServiceByCode(s.Returns.ServiceTypeName);
                }

                if (s.Returns.InvoiceValue == null) s.Returns.InvoiceValue = new PELVAVIOMoney();
                DTOs.CountryCurrency lc = s.InvoiceValue.Currency;
                MapIntegrationCurrency(s.Returns.InvoiceValue, lc);
            }
            else
            {
                // This branch writes a disabled Returns object onto the caller's first input
                // element, not onto s.
                firstShipment.Returns = new Returns();
                firstShipment.Returns.Enabled = false;
            }

            return s;
        }



        /// <summary>
        /// Only the first non-empty field decides the lookup: abbreviation first, then country
        /// code, then country name. Inputs are trimmed and upper-cased, and abbreviations and codes
        /// are then compared exactly against the CurrencyTypes entries. For example, " usd" is
        /// matched as "USD". When no field is set, the result is a clone of the default.
        /// </summary>
        private void MapIntegrationCurrency(PELVAVIOMoney m, DTOs.CountryCurrency defaultCurrency)
        {
            if (m.Currency == null)
            {
                m.Currency = new DTOs.CountryCurrency();
            }
            if (!String.IsNullOrEmpty(m.Currency.CurrencyAbbrev))
            {
                try
                {
                    // A lookup that finds nothing gives null, which the final line replaces with
                    // defaultCurrency. A lookup that throws leaves m.Currency as the unresolved
                    // input object, because the final check only catches null.
                    DTOs.CountryCurrency acurrency = CurrencyTypes.FirstOrDefault(k => k.CurrencyAbbrev == m.Currency.CurrencyAbbrev.Trim().ToUpper());
                    m.Currency = acurrency;
                }
                catch (Exception)
                {
                }
            }
            else if (!String.IsNullOrEmpty(m.Currency.CountryCode))
            {
                try
                {
                    DTOs.CountryCurrency acurrency = CurrencyTypes.FirstOrDefault(k => k.CountryCode == m.Currency.CountryCode.Trim().ToUpper());
                    m.Currency = acurrency;
                }
                catch (Exception)
                {
                }
            }
            else if (!String.IsNullOrEmpty(m.Currency.CountryName))
            {
                try
                {
                    DTOs.CountryCurrency acurrency = CurrencyTypes.FirstOrDefault(k => k.CountryName.ToUpper().Trim() == m.Currency.CountryName.ToUpper().Trim());
                    m.Currency = acurrency;
                }
                catch (Exception)
                {
                }
            }
            else
            {
                m.Currency = defaultCurrency.CloneObject();
            }
            // This fallback shares the defaultCurrency object itself, unlike the branch above,
            // which assigns a clone.
            if (m.Currency == null) m.Currency = defaultCurrency;
        }

        /// <summary>
        /// A single object is wrapped in a one-element list, so it goes through the same checks and
        /// mapping.
        /// </summary>
        public BusinessObjects.Shipment MapPELVAVIOIntegrationObjectsToShipment(object o)
        {
            return MapPELVAVIOIntegrationObjectsToShipment(new List<object>() { o });
        }

        public BusinessObjects.Printer MyPrinters
        {
            get
            {
                // The printer service is resolved from the container and asked again on every
                // read, so no result is cached.
                return _Container.Resolve<BusinessObjects.Services.IPrinters>().GetPrinter();
            }
        }

        /// <summary>
        /// The first element's type decides the branch, and every element is then cast to that
        /// type. Null or empty lists do nothing. Address lists only show their count in the
        /// notification area.
        /// </summary>
        private void SetIntegrationObject(List<object> o)
        {
            if (o == null) return;
            if (o.Count < 1) return;
            if (o[0] as PELVAVIOIntegrationPackage != null)
            {
                // Integration packages replace all packages on screen. Unlike the business-package
                // branch, this branch does not recalculate totals.
                Shipment.Packages.Clear();
                foreach (object I in o)
                {
                    PELVAVIOIntegrationPackage p = (PELVAVIOIntegrationPackage)I;
                    GUIPackage P = new GUIPackage(p.GetPackage());
                    Shipment.Packages.Add(P);
                }
                Dictionary<string, object> parms = new Dictionary<string, object>();
                parms.Add("Object", "PELVAVIO_Main_Integration");
                _LinkIntegration.FireAfterEvent(parms, "PELVAVIO_AFTER_PACKAGES_SENT_TO_SCREEN");
            }
            else if (o[0] as BusinessObjects.Address != null)
            {
                _Commands.NotificationAreaMessage(o.Count.ToString());
            }
            else if (o[0] as BusinessObjects.Package != null)
            {
                Shipment.Packages.Clear();
                foreach (object I in o)
                {
                    GUIPackage P = new GUIPackage((BusinessObjects.Package)I);
                    Shipment.Packages.Add(P);
                }
                Dictionary<string, object> parms = new Dictionary<string, object>();
                parms.Add("Object", "PELVAVIO_Main_Integration");
                _LinkIntegration.FireAfterEvent(parms, "PELVAVIO_AFTER_PACKAGES_SENT_TO_SCREEN");
                CalcShipmentTotals("ALL");
            }
            else if (o[0] as PELVAVIOIntegrationArticle != null)
            {
                // With no packages on screen, articles go to NewPackage. Otherwise a PackageNumber
                // of zero or more goes to the package with a matching sequence number, or to the
                // first package when none matches. Negative numbers are skipped.
                if (Shipment.Packages.Count < 1)
                {
                    foreach (object I in o)
                    {
                        PELVAVIOArticle art = ((PELVAVIOIntegrationArticle)I).GetCleanArticle();
                        NewPackage.Articles.Add(art);
                    }
                }
                else
                {
                    foreach (object I in o)
                    {
                        PELVAVIOIntegrationArticle intgArt = (PELVAVIOIntegrationArticle)I;
                        if (intgArt.PackageNumber > -1)
                        {
                            if (Shipment.Packages.Count(k => k.IntegrationPackageSequenceNumber == intgArt.PackageNumber) > 0)
                            {
                                GUIPackage p = Shipment.Packages.First(k => k.IntegrationPackageSequenceNumber == intgArt.PackageNumber);
                                PELVAVIOArticle a = intgArt.GetCleanArticle();
                                p.Articles.Add(a);
                            }
                            else
                            {
                                PELVAVIOArticle a = intgArt.GetCleanArticle();
                                Shipment.Packages[0].Articles.Add(a);
                            }
                        }
                    }
                }
                CalcShipmentTotals("ALL");
                Dictionary<string, object> parms = new Dictionary<string, object>();
                parms.Add("Object", "PELVAVIO_Main_Integration");
                _LinkIntegration.FireAfterEvent(parms, "PELVAVIO_AFTER_ARTICLES_SENT_TO_SCREEN");
            }

            else if (o[0] as PELVAVIOIntegrationShipment != null)
            {
                // The screen is cleared before mapping. Mapping therefore runs, and a mapping
                // exception is thrown, only after the current data is gone.
                Clear(false, false);
                BusinessObjects.Shipment s = MapPELVAVIOIntegrationObjectsToShipment(o);

                // _LoadingShipment is true only while these four name properties are assigned.
                _LoadingShipment = true;
                RecipientCompany = s.Receiver.CompanyName;
                RecipientContact = s.Receiver.ContactName;
                SenderCompany = s.Sender.CompanyName;
                SenderContact = s.Sender.ContactName;
                _LoadingShipment = false;

                Dictionary<string, object> parms = new Dictionary<string, object>();
                parms.Add("Object", s);
                // Handlers receive the mapped shipment under "Object" and can cancel. A cancel
                // leaves the screen cleared, with only the four name fields filled.
                bool proceed = _LinkIntegration.FireBeforeEvent(parms, "PELVAVIO_BEFORE_SHIPMENT_SENT_TO_SCREEN");
                if (!proceed)
                {
                    Log("Send shipment to screen canceled by integration", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Normal, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information, 0);
                }
                else
                {
                    s.Consolidated = Consolidate;
                    // The GUI model converted here supplies the AvailabilityRequest used for the
                    // special-service queries.
                    PELVAVIO.Shipping.GUI.Models.Shipment sc = (PELVAVIO.Shipping.GUI.Models.Shipment)ShipmentConverter.ConvertFrom(s);

                    GBCityLookup(s);

                    // Every value from GetSpecialServices that is absent from the list returned by
                    // GetBlockedSpecialServiceTypes goes to DisableNotAllowedOptions. Values
                    // present in that list are left untouched.
                    System.Collections.Generic.List<BusinessObjects.Enums.SpecialServiceTypes> ss = _AvailableService.GetBlockedSpecialServiceTypes(sc.AvailabilityRequest);
                    System.Collections.Generic.List<ServiceAvailability.Models.BaseENUM<BusinessObjects.Enums.SpecialServiceTypes>> all = _AvailableService.GetSpecialServices(sc.AvailabilityRequest);
                    List<BusinessObjects.Enums.SpecialServiceTypes> disable = new List<BusinessObjects.Enums.SpecialServiceTypes>();
                    foreach (ServiceAvailability.Models.BaseENUM<BusinessObjects.Enums.SpecialServiceTypes> i in all)
                    {
                        BusinessObjects.Enums.SpecialServiceTypes val = i.Value;
                        if (!ss.Contains(val))
                            disable.Add(val);

                    }
                    s.SpecialServices.DisableNotAllowedOptions(disable);
                    PELVAVIOShipment = s;

                    // RalriNia takes priority over the group shipment's own flag.
                    if (s.GroupShipment != null)
                    {
                        // With no GroupShipment, ProcessingMethod keeps whatever value it already
                        // had.
                        if (s.GroupShipment.RalriNia != null && s.GroupShipment.RalriNia.Enabled)
                            ProcessingMethod = BusinessObjects.ProcessingMethod.RalriNia;
                        else if (s.GroupShipment.Enabled)
                            ProcessingMethod = BusinessObjects.ProcessingMethod.PDI;
                        else ProcessingMethod = BusinessObjects.ProcessingMethod.NONE;


                    }

                    // Totals are recalculated after PELVAVIOShipment is set, then the default
                    // currency follows the invoice currency's abbreviation.
                    CalcShipmentTotals("ALL");
                    EditSpecialService(BusinessObjects.Enums.SpecialServiceTypes.PayPalExpressCheckout);

                    if (s.InvoiceValue != null && s.InvoiceValue.Currency != null) SetDefaultCurrency(s.InvoiceValue.Currency.CurrencyAbbrev);
                    Shipment.ScrollSpecialServicesToTop = true;

                    parms = new Dictionary<string, object>();
                    parms.Add("Object", "PELVAVIO_Main_Integration");
                    _LinkIntegration.FireAfterEvent(parms, "PELVAVIO_AFTER_SHIPMENT_SENT_TO_SCREEN");
                }
            }
        }

        private void ForceFireSpecialServices()
        {
            if (Shipment != null && Shipment.SpecialServices != null)
            {
            }
        }

        /// <summary>
        /// Both sides are trimmed and upper-cased, so " exp " matches "EXP", and the first match in
        /// FullServiceList wins. A blank code or no match gives null.
        /// </summary>
        private PELVAVIOServiceType GetServiceByCode(string code)
        {
            if (string.IsNullOrEmpty(code)) return null;
            code = code.Trim().ToUpper();
            if (FullServiceList.Count(k => k.ServiceCode.Trim().ToUpper() == code) > 0)
            {
                PELVAVIOServiceType returnValue = FullServiceList.First(k => k.ServiceCode.Trim().ToUpper() == code);
                return returnValue;
            }
            else
            {
                return null;
            }
        }

        #endregion

        /// <summary>
        /// PropertyChanged is raised on every set, even when the value does not change.
        /// </summary>
        public bool Reprint 
        {
            get
            {
                return _Reprint;
            }
            set
            {
                _Reprint = value;
                OnPropertyChanged("Reprint");
            }
        }

    }
}
