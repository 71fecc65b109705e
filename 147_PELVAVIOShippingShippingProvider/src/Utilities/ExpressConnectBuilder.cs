/*
 * Turns a Shipment into two kinds of ExpressConnect payloads: a response-shaped ConsignmentBatch
 * of printable consignment documents (connotes, invoices, manifests, returns) and a request-shaped
 * ExpressConnectRequest carrying a login, an activity block and one consignment. The document path
 * runs BuildDocument into BuildConsignment, which fills a header, contacts, packages, articles,
 * option slots and PDF417 barcode text depending on DocumentType. A returns flag switches most of
 * those fields to the shipment's Returns data and swaps sender and receiver roles. The request
 * path runs BuildExpressConnectRequest through BuildConsignmentBatch, BuildSender and
 * BuildConsignmentDetails, passing nearly every text value through WrapTextWithCDATA. The two
 * paths share no state, though some helpers write values back into the shipment's own objects.
 */
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Request;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using System.Xml.Serialization;
using PELVAVIO.Shipping.BusinessObjects.Print;
using Request = PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Request;
using Response = PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response;
using PELVAVIOAccountType = PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAccountType;

namespace PELVAVIO.Shipping.ShippingProvider.Utilities
{
    /// <summary>
    /// Overloads of BuildContact, BuildOptions, BuildPackages and ComputeTotals come in pairs: one
    /// builds the printed document types from the Response namespace, the other the outgoing
    /// request types from the Request namespace. The pairs differ in units, text wrapping,
    /// filtering and caps, so a change to one overload does not carry over to its twin.
    /// </summary>
    public class ExpressConnectBuilder : BuilderBase, IExpressConnectBuilder
    {
        /// <summary>
        /// Set once by the constructor and kept for the builder's lifetime.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IEventAggregator _EventAggregator;

        /// <summary>
        /// Returns null rather than an empty batch when the list is null or empty. pdf417 defaults
        /// to the enum's zero value and only affects connote-style and invoice documents.
        /// </summary>
        public Response.ConsignmentBatch BuildDocument(List<Shipment> shipments, DocumentType documentType, PDF417FormatOptionType pdf417 = 0)
        {
            Response.ConsignmentBatch batch = null;
            if (shipments != null && shipments.Count > 0)
            {
                // OrderBy uses the default string comparer and is stable, so shipments with equal
                // consignment numbers keep their input order. ToList makes a new list, so the
                // caller's list keeps its original order.
                shipments = shipments.OrderBy(o => o.ConsignmentNumber).ToList();
                batch = new Response.ConsignmentBatch() { Consignment = new List<ConsignmentDocument>() };
                foreach (var s in shipments)
                {
                    // Each consignment is built independently; a null entry in the list yields a
                    // null consignment in the batch.
                    batch.Consignment.Add(BuildConsignment(s, documentType, pdf417));
                }
            }
            return batch;
        }

        /// <summary>
        /// Builds one printable consignment for the given document type. IsReturns, decided once at
        /// the top, redirects delivery instructions, payment, service, reference, goods value,
        /// special services and contacts to the shipment's Returns data. Later sections are gated
        /// by switches on documentType. Steps that read earlier results, such as the insurance
        /// currency and the special instruction lines, depend on the order kept here.
        /// </summary>
        private ConsignmentDocument BuildConsignment(Shipment shipment, DocumentType documentType, PDF417FormatOptionType pdf417 = 0)
        {
            // Stays null when the shipment is null, and BuildDocument then adds that null to the
            // batch.
            ConsignmentDocument document = null;
            if (shipment != null)
            {
                // IS RETURNS
                bool IsReturns = false;
                // A shipment counts as a return only while Returns is enabled and no ManifestID
                // has been assigned; once a manifest exists the outbound data is used even if
                // Returns is still enabled.
                if (shipment.Returns != null && shipment.Returns.Enabled && String.IsNullOrWhiteSpace(shipment.ManifestID))
                {
                    IsReturns = true;
                }

                // HEADER
                document = new ConsignmentDocument() { Header = BuildHeader(shipment, documentType) };

                // DETERMINE MARKET TYPE - DOMESTIC OR INTERNATIONAL
                document.MarketType = DetermineMarketType(shipment);

                // CURRENCY
                string currency = shipment.Currency.CurrencyAbbrev;
                // When the shipment's own currency abbreviation is blank, the commercial invoice
                // subtotal currency is tried next; if both are blank, Currency is left unset.
                // BuildOptions later copies this value into InsuranceCurrency, so this block must
                // run before that call.
                if (String.IsNullOrWhiteSpace(currency))
                {
                    if (shipment.CommercialInvoice != null && shipment.CommercialInvoice.InvoiceSubtotal != null && shipment.CommercialInvoice.InvoiceSubtotal.Currency != null && !String.IsNullOrWhiteSpace(shipment.CommercialInvoice.InvoiceSubtotal.Currency.CurrencyAbbrev))
                    {
                        currency = shipment.CommercialInvoice.InvoiceSubtotal.Currency.CurrencyAbbrev;
                    }
                }
                if (!String.IsNullOrWhiteSpace(currency))
                {
                    document.Currency = currency;
                }

                // DELIVERY INSTRUCTIONS
                string deliveryInstructions = shipment.DeliveryInstructions;
                // On a return the instructions come from the Returns object even when that value
                // is blank; the field then stays unset instead of falling back to the outbound
                // instructions.
                if (IsReturns)
                {
                    deliveryInstructions = shipment.Returns.DeliveryInstructions;
                }
                if (!String.IsNullOrWhiteSpace(deliveryInstructions))
                {
                    document.DeliveryInstructions = deliveryInstructions;
                }

                // PAYMENT TYPE
                PaymentTypes paymentType = shipment.PaymentType.PaymentType;
                if (IsReturns)
                {
                    paymentType = shipment.Returns.PaymentType;
                }
                // NONE leaves PaymentIndicator unset. The converted code decides the description:
                // "S" gives the sender-pays text, "R" the receiver-pays text, and any other code
                // leaves the description empty.
                if (paymentType != PaymentTypes.NONE)
                {
                    document.PaymentIndicator = ReflectionCopy.GetPELVAVIOConversion(paymentType);
                    if (document.PaymentIndicator == "S")
                    {
                        document.PaymentIndicatorDescription = "SENDER PAYS";
                    }
                    else if (document.PaymentIndicator == "R")
                    {
                        document.PaymentIndicatorDescription = "RECEIVER PAYS";
                    }
                }

                // SERVICE TO BE USED
                PELVAVIOServiceType service = shipment.Service;
                if (IsReturns)
                {
                    service = shipment.Returns.Service;
                }
                // The service line is written only when both product code and name are present,
                // joined by a space, so code "X1" and name "Express" give "X1 Express". Division,
                // description and product code are copied only for invoice, connote, CCI,
                // return-connote and MEDPAKCONNOTE documents; manifests and other types get only
                // the combined line.
                if ((service != null) && (!String.IsNullOrWhiteSpace(service.ProductCode)) && (!String.IsNullOrWhiteSpace(service.ProductName)))
                {
                    document.Service = service.ProductCode + " " + service.ProductName;
                    switch (documentType)
                    {
                        case DocumentType.INVOICE:
                        case DocumentType.CONNOTE:
                        case DocumentType.CCI:
                        case DocumentType.RETURNCONNOTE:
                        case DocumentType.MEDPAKCONNOTE:
                        {
                            document.Division = service.Division;
                            document.ServiceDescription = service.Description;
                            document.ProductCode = service.ProductCode;
                            break;
                        }
                    }
                }

                // Connote number precedence: a return connote uses the Returns consignment number
                // when Returns is enabled and that number is present, a test that does not use
                // IsReturns and so also applies when ManifestID is set. A summary manifest always
                // gets an empty number; any other case uses the shipment's number if present.
                if (documentType == DocumentType.RETURNCONNOTE && shipment.Returns != null && shipment.Returns.Enabled && !String.IsNullOrWhiteSpace(shipment.Returns.ConsignmentNumber))
                {
                    document.ConNumber = shipment.Returns.ConsignmentNumber;
                }
                else if (documentType == DocumentType.SUMMARYMANIFEST)
                {
                    document.ConNumber = String.Empty;
                }
                else if (!String.IsNullOrWhiteSpace(shipment.ConsignmentNumber))
                {
                    document.ConNumber = shipment.ConsignmentNumber;
                }

                // CONSIGNMENT REFERENCE
                string consignmentReference = shipment.Reference;
                if (IsReturns)
                {
                    consignmentReference = shipment.Returns.Reference;
                }
                // One reference value feeds both ConRef and CustomerRef.
                if (!String.IsNullOrWhiteSpace(consignmentReference))
                {
                    document.ConRef = consignmentReference;
                    document.CustomerRef = consignmentReference;
                }

                // On a return the roles swap: the outbound receiver's country becomes the origin,
                // and the document receiver is the Returns receiver when it is enabled with a
                // country, otherwise the original sender. The original sender's non-blank account
                // number and tax ID replace those copied from the Returns receiver. No Delivery
                // contact is set on this path.
                if (IsReturns)
                {
                    if (shipment.Receiver != null && shipment.Receiver.Enabled && !String.IsNullOrWhiteSpace(shipment.Receiver.Country))
                    {
                        document.OriginCountry = shipment.Receiver.Country;
                    }
                    
                    if (shipment.Returns.Receiver != null && shipment.Returns.Receiver.Enabled && !String.IsNullOrWhiteSpace(shipment.Returns.Receiver.Country))
                    {
                        document.Receiver = BuildContact(shipment.Returns.Receiver, documentType);

                        if (shipment.Sender != null)
                        {
                            if (!String.IsNullOrWhiteSpace(shipment.Sender.AccountNumber))
                            {
                                document.Receiver.Account = shipment.Sender.AccountNumber;
                            }
                            if (!String.IsNullOrWhiteSpace(shipment.Sender.TaxID))
                            {
                                document.Receiver.VAT = shipment.Sender.TaxID;
                            }
                        }
                    }
                    else if (shipment.Sender != null && shipment.Sender.Enabled && !String.IsNullOrWhiteSpace(shipment.Sender.Country))
                    {
                        document.Receiver = BuildContact(shipment.Sender, documentType);
                    }
                }
                else
                {
                    // Outbound: origin country from the sender; receiver and delivery contacts are
                    // each added only when enabled and carrying a country.
                    if (shipment.Sender != null && shipment.Sender.Enabled && !String.IsNullOrWhiteSpace(shipment.Sender.Country))
                    {
                        document.OriginCountry = shipment.Sender.Country;
                    }

                    if (shipment.Receiver != null && shipment.Receiver.Enabled && !String.IsNullOrWhiteSpace(shipment.Receiver.Country))
                    {
                        document.Receiver = BuildContact(shipment.Receiver, documentType);
                    }

                    if (shipment.Delivery != null && shipment.Delivery.Enabled && !String.IsNullOrWhiteSpace(shipment.Delivery.Country))
                    {
                        document.Delivery = BuildContact(shipment.Delivery, documentType);
                    }
                }

                // TotalItems counts package entries, not their quantities. Returns report zero
                // volume and weight; outbound consignments sum package totals, which also resets
                // non-positive package totals to zero on the shipment's own Package objects.
                if (shipment.Packages != null && shipment.Packages.Count > 0)
                {
                    document.TotalItems = shipment.Packages.Count.ToString();
                    if (IsReturns)
                    {
                        document.TotalVolumeInCubicMeters = new UnitsElement() { Text = "0", Units = "m3" };
                        document.TotalWeightInKg = new UnitsElement() { Text = "0", Units = "kg" };
                    }
                    else
                    {
                        ComputeTotals(ref document, shipment.Packages);
                    }
                }

                if (!String.IsNullOrWhiteSpace(shipment.GoodDescription))
                {
                    document.GoodsDescription1 = shipment.GoodDescription;
                }

                // GoodsValue is always written, defaulting to "0" when the chosen invoice value is
                // missing or not positive. Returns read only the Returns invoice value and
                // outbound consignments only the shipment's, with no fallback between them;
                // ToString formats with the current culture.
                string goodsValue = "0";
                if (IsReturns)
                {
                    if ((shipment.Returns.InvoiceValue != null) && (shipment.Returns.InvoiceValue.Amount > 0))
                    {
                        goodsValue = shipment.Returns.InvoiceValue.Amount.ToString();
                    }
                }
                else
                {
                    if ((shipment.InvoiceValue != null) && (shipment.InvoiceValue.Amount > 0))
                    {
                        goodsValue = shipment.InvoiceValue.Amount.ToString();
                    }
                }
                document.GoodsValue = goodsValue;

                // Special services follow the same returns switch. BuildOptions reads members of
                // this object directly, so it is called only inside the null check.
                SpecialServices spServs = shipment.SpecialServices;
                if (IsReturns)
                {
                    spServs = shipment.Returns.SpecialServices;
                }
                if (spServs != null)
                {
                    BuildOptions(ref document, spServs, documentType);

                    // COD fields are filled only when COD is enabled. A zero CollectionType leaves
                    // CODType unset, and the display amount and currency are each copied only when
                    // present.
                    if (spServs.COD != null && spServs.COD.Enabled)
                    {
                        if (spServs.COD.CollectionType != 0)
                        {
                            document.CODType = ReflectionCopy.GetTNTAPIConversion(spServs.COD.CollectionType);
                        }
                        if ((spServs.COD.Value != null))
                        {
                            // AMOUNT
                            if (!String.IsNullOrWhiteSpace(spServs.COD.Value.DisplayAmount))
                            {
                                document.CODAmount = spServs.COD.Value.DisplayAmount;
                            }
                            // CURRENCY
                            if (spServs.COD.Value.Currency != null && !String.IsNullOrWhiteSpace(spServs.COD.Value.Currency.CurrencyAbbrev))
                            {
                                document.CODCurrency = spServs.COD.Value.Currency.CurrencyAbbrev;
                            }
                        }
                    }
                }

                // A zero commodity type is treated as not set and leaves ConsignmentType empty.
                if (shipment.DocumentCommodityType != 0)
                {
                    document.ConsignmentType = ReflectionCopy.GetPELVAVIOConversion(shipment.DocumentCommodityType);
                }

                /*
                 * ADD PACKAGES IF REQUIRED
                 */
                switch (documentType)
                {
                    // Package lines appear only on invoices, connotes and both manifest types.
                    // BuildPackages reads packages.Count without a null test, so these document
                    // types need shipment.Packages to be non-null.
                    case DocumentType.INVOICE:
                    case DocumentType.CONNOTE:
                    case DocumentType.DETAILEDMANIFEST:
                    case DocumentType.SUMMARYMANIFEST:
                    {
                        document.Packages = BuildPackages(shipment.Packages, documentType);
                        break;
                    }
                }

                /*
                 * ADD DEPOT NUMBERS IF REQUIRED
                 */
                switch (documentType)
                {
                    // Alpha depot codes are taken only for the dry-ice document and always from
                    // the sender's routing, so shipment.Sender must be non-null for this type.
                    case DocumentType.ACSDRYICE:
                    {
                        if (shipment.Sender.Routing != null)
                        {
                            if (!String.IsNullOrWhiteSpace(shipment.Sender.Routing.DomOriginDepotAlpha))
                            {
                                document.OriginDepotAlphaCode = shipment.Sender.Routing.DomOriginDepotAlpha;
                            }
                            if (!String.IsNullOrWhiteSpace(shipment.Sender.Routing.DomDestinationDepotAlpha))
                            {
                                document.DestinationDepotAlphaCode = shipment.Sender.Routing.DomDestinationDepotAlpha;
                            }
                        }
                        break;
                    }
                }

                // Barcode block for connote-style and invoice documents. Instructions are split
                // into lines only for return and MEDPAKCONNOTE connotes, and they come from
                // document.DeliveryInstructions as already chosen above, so they follow the
                // returns switch.
                switch (documentType)
                {
                    case DocumentType.RETURNCONNOTE:
                    case DocumentType.MEDPAKCONNOTE:
                    case DocumentType.CONNOTE:
                    case DocumentType.INVOICE:
                    {
                        if (documentType == DocumentType.RETURNCONNOTE || documentType == DocumentType.MEDPAKCONNOTE)
                        {
                            ConvertSpecialInstructions(ref document, document.DeliveryInstructions);
                        }

                        // The format description is stored on the document for every type in this
                        // block, whichever barcode builder runs below.
                        document.PDF417Format = ReflectionCopy.GetDescription(pdf417);

                        // Both addresses start as fresh objects, so the Routing checks below still
                        // have an object to read when the returns branch finds no qualifying
                        // address.
                        Address toAddress = new Address();
                        Address fromAddress = new Address();
                        // Returns travel from the outbound receiver to the Returns receiver, or to
                        // the original sender with fromAddress left as the fresh object. Outbound
                        // shipments prefer an enabled pickup over the sender and an enabled
                        // delivery over the receiver.
                        if (IsReturns)
                        {
                            if (shipment.Returns.Receiver != null && shipment.Returns.Receiver.Enabled && !String.IsNullOrWhiteSpace(shipment.Returns.Receiver.Country))
                            {
                                fromAddress = shipment.Receiver;
                                toAddress = shipment.Returns.Receiver;
                            }
                            else if (shipment.Sender != null && shipment.Sender.Enabled && !String.IsNullOrWhiteSpace(shipment.Sender.Country))
                            {
                                toAddress = shipment.Sender;
                            }
                        }
                        else
                        {
                            if (shipment.Pickup != null && shipment.Pickup.Enabled)
                            {
                                fromAddress = shipment.Pickup;
                            }
                            else
                            {
                                fromAddress = shipment.Sender;
                            }

                            if (shipment.Delivery != null && shipment.Delivery.Enabled)
                            {
                                toAddress = shipment.Delivery;
                            }
                            else
                            {
                                toAddress = shipment.Receiver;
                            }
                        }

                        // Numeric depot codes are written only when positive: the origin code from
                        // the from-address routing and the destination code from the to-address
                        // routing. A destination depot of 42 becomes the string "42".
                        if (fromAddress.Routing != null && fromAddress.Routing.DomOriginDepotNumeric > 0)
                        {
                            document.OriginDepotNumericCode = fromAddress.Routing.DomOriginDepotNumeric.ToString();
                        }
                        if (toAddress.Routing != null && toAddress.Routing.DomDestinationDepotNumeric > 0)
                        {
                            document.DestinationDepotNumericCode = toAddress.Routing.DomDestinationDepotNumeric.ToString();
                        }

                        // The same version string is passed to both barcode builders.
                        string version = "I6";

                        // PELVAVIO_Direct senders use the UK barcode layout, which takes no origin
                        // address or PDF417 format. The format text is computed from pdf417 before
                        // this choice.
                        if (shipment.Sender.AccountType == PELVAVIOAccountType.UK_National)
                        {
                            document.PDF417Barcode = BuildPDF417UKBarcodeString(shipment, version, toAddress);
                        }
                        else
                        {
                            document.PDF417Barcode = BuildPDF417BarcodeString(shipment, version, fromAddress, toAddress, document.PDF417Format);
                        }
                        break;
                    }
                }
            }
            // Null only when the shipment was null.
            return document;
        }

        /// <summary>
        /// Compares the origin and destination countries with String.Compare, which is
        /// case-sensitive under the current culture. "GB" against "GB" gives DOMESTIC, while "GB"
        /// against "IE" or "gb" against "GB" gives INTERNATIONAL. When neither side finds a
        /// country, both strings stay empty and the result is DOMESTIC.
        /// </summary>
        private string DetermineMarketType(Shipment shipment)
        {
            string marketType = String.Empty;
            string fromCountry = String.Empty;
            string toCountry = String.Empty;

            bool isReturn = false;

            // Unlike the IsReturns flag in BuildConsignment, this check ignores ManifestID, so a
            // manifested shipment with Returns enabled is still measured along the return route.
            if (shipment.Returns != null && shipment.Returns.Enabled)
            {
                isReturn = true;
            }

            if (isReturn)
            {
                if (shipment.Receiver != null && shipment.Receiver.Enabled && !String.IsNullOrWhiteSpace(shipment.Receiver.Country))
                {
                    fromCountry = shipment.Receiver.Country;
                }
                
                if (shipment.Returns.Receiver != null && shipment.Returns.Receiver.Enabled && !String.IsNullOrWhiteSpace(shipment.Returns.Receiver.Country))
                {
                    toCountry = shipment.Returns.Receiver.Country;
                }
                else if (shipment.Sender != null && shipment.Sender.Enabled && !String.IsNullOrWhiteSpace(shipment.Sender.Country))
                {
                    toCountry = shipment.Sender.Country;
                }
            }
            else
            {
                // The outbound side tests only for a country, not Enabled, so a disabled pickup or
                // delivery that has a country still decides the route here. The barcode address
                // choice in BuildConsignment does require Enabled.
                if (shipment.Pickup != null && !String.IsNullOrWhiteSpace(shipment.Pickup.Country))
                {
                    fromCountry = shipment.Pickup.Country;
                }
                else if (shipment.Sender != null && !String.IsNullOrWhiteSpace(shipment.Sender.Country))
                {
                    fromCountry = shipment.Sender.Country;
                }

                if (shipment.Delivery != null && !String.IsNullOrWhiteSpace(shipment.Delivery.Country))
                {
                    toCountry = shipment.Delivery.Country;
                }
                else if (shipment.Receiver != null && !String.IsNullOrWhiteSpace(shipment.Receiver.Country))
                {
                    toCountry = shipment.Receiver.Country;
                }
            }

            if (String.Compare(fromCountry, toCountry) == 0) {
                marketType = "DOMESTIC";
            } else
            {
                marketType = "INTERNATIONAL";
            }

            return marketType;
        }

        /// <summary>
        /// Produces one printable line per shipment package, capped at five for connotes and
        /// invoices. PackageMax always carries the full count, and PreviousPackageItemCount is the
        /// zero-based position rather than a running sum of quantities. Seven packages on a connote
        /// give five lines indexed "1" to "5", each with max "7" and previous counts "0" to "4".
        /// </summary>
        private List<Response.Package> BuildPackages(List<BusinessObjects.Package> packages, DocumentType documentType)
        {
            List<Response.Package> pkGs = new List<Response.Package>();
            int docLimit = packages.Count;
            if ((documentType == DocumentType.CONNOTE || documentType == DocumentType.INVOICE) && packages.Count > 5)
            {
                docLimit = 5;
            }

            for (int i = 0; i < docLimit; i++)
            {
                // Items is this package's own quantity, while PackageMax counts package entries.
                Response.Package pkg = new Response.Package() { Items = packages[i].Quantity.ToString(), PackageMax = packages.Count().ToString(), PackageIndex = (i + 1).ToString(), PreviousPackageItemCount = i.ToString() };
                if (!String.IsNullOrWhiteSpace(packages[i].PackagingDescription))
                {
                    pkg.GoodsDescription = packages[i].PackagingDescription;
                }

                // Only invoices and connotes put a reference on every line; a missing reference
                // becomes "Reference n" with the one-based index, so the third line reads
                // "Reference 3".
                if (documentType == DocumentType.INVOICE || documentType == DocumentType.CONNOTE)
                {
                    if (!String.IsNullOrWhiteSpace(packages[i].Reference))
                    {
                        pkg.Reference = packages[i].Reference;
                    }
                    else
                    {
                        pkg.Reference = "Reference " + (i + 1).ToString();
                    }
                }

                // Dimensions are written in centimetres as stored, each only when positive; weight
                // in kg and volume in m3 likewise appear only when positive.
                if (packages[i].Dimensions != null)
                {
                    if (packages[i].Dimensions.Length != null && packages[i].Dimensions.Length > 0)
                    {
                        pkg.Length = new UnitsElement() { Text = packages[i].Dimensions.Length.ToString(), Units = "cm" };
                    }
                    if (packages[i].Dimensions.Height != null && packages[i].Dimensions.Height > 0)
                    {
                        pkg.Height = new UnitsElement() { Text = packages[i].Dimensions.Height.ToString(), Units = "cm" };
                    }
                    if (packages[i].Dimensions.Width != null && packages[i].Dimensions.Width > 0)
                    {
                        pkg.Width = new UnitsElement() { Text = packages[i].Dimensions.Width.ToString(), Units = "cm" };
                    }
                }
                if (packages[i].Weight > 0)
                {
                    pkg.Weight = new UnitsElement() { Text = packages[i].Weight.ToString(), Units = "kg" };
                }
                if (packages[i].Volume > 0)
                {
                    pkg.Volume = new UnitsElement() { Text = packages[i].Volume.ToString(), Units = "m3" };
                }

                if (packages[i].Articles != null && packages[i].Articles.Count > 0)
                {
                    pkg.Articles = BuildArticles(packages[i].Articles);
                }

                pkGs.Add(pkg);
            }

            return pkGs;
        }

        /// <summary>
        /// Each article's quantity is floored to a whole number and then raised to at least one, so
        /// 0.5 prints as 1 and 2.7 as 2. Articles with a non-positive quantity skip items, weight
        /// and value entirely. Weight and invoice value are per-item figures multiplied by that
        /// whole quantity: 1.5 kg times 2 gives 3 kg.
        /// </summary>
        private List<Response.Article> BuildArticles(List<BusinessObjects.PELVAVIOArticle> articles)
        {
            List<Response.Article> artcls = new List<Response.Article>();
            foreach (BusinessObjects.PELVAVIOArticle a in articles)
            {
                Response.Article art = new Response.Article();
                if (a.Quantity > 0)
                {
                    int qty = Convert.ToInt32(Math.Floor((decimal) a.Quantity));
                    if (qty == 0)
                    {
                        qty = 1;
                    }

                    art.Items = qty;
                    if (a.ItemWeight > 0) {
                        double weight = a.ItemWeight * qty;
                        art.Weight = new UnitsElement() { Text = weight.ToString(), Units = "kg" };
                    }
                    if (a.ItemValue != null && a.ItemValue.Amount > 0)
                    {
                        art.InvoiceValue = a.ItemValue.Amount * qty;
                    }
                }
                if (!String.IsNullOrWhiteSpace(a.Description))
                {
                    art.Description = a.Description;
                }
                if (!String.IsNullOrWhiteSpace(a.HarmonizedCode))
                {
                    art.HTS = a.HarmonizedCode;
                }
                if (!String.IsNullOrWhiteSpace(a.InvoiceDescription1))
                {
                    art.InvoiceDescription = a.InvoiceDescription1;
                }
                if (!String.IsNullOrWhiteSpace(a.InvoiceDescription2))
                {
                    art.InvoiceDescription += Environment.NewLine + a.InvoiceDescription2;
                }
                if (!String.IsNullOrWhiteSpace(a.InvoiceDescription3))
                {
                    art.InvoiceDescription += Environment.NewLine + a.InvoiceDescription3;
                }
                if (!String.IsNullOrWhiteSpace(a.OriginCountryCode))
                {
                    art.OriginCountry = a.OriginCountryCode;
                }
                if (!String.IsNullOrWhiteSpace(a.PackingGroup))
                {
                    art.PackageCode = a.PackingGroup;
                }
                artcls.Add(art);
            }
            return artcls;
        }

        /// <summary>
        /// Fills the five option slots from applied special services. AppliedSpecialServices and
        /// AppliedSpecialServiceCodes are read as parallel lists by the same index, with the loop
        /// bounded by the services list, so the codes list must be at least as long. Each kept
        /// entry reads "code description"; kept entries fill Option1 to Option5 in order, and any
        /// after the fifth are dropped. All slots are reset to empty first, so an unused slot
        /// prints blank rather than null.
        /// </summary>
        private void BuildOptions(ref ConsignmentDocument cd, SpecialServices special, DocumentType docType)
        {
            cd.Option1 = String.Empty;
            cd.Option2 = String.Empty;
            cd.Option3 = String.Empty;
            cd.Option4 = String.Empty;
            cd.Option5 = String.Empty;

            List<string> serviceVals = new List<string>();

            // With no applied services the slots stay empty, but insurance and dangerous goods
            // below are still evaluated.
            if (special != null && special.AppliedSpecialServices != null && special.AppliedSpecialServices.Count > 0)
            {

                for (int i = 0; i < special.AppliedSpecialServices.Count; i++)
                {
                    // Codes pass through DetermineIfOptionShouldBePrinted; an "EL" code that this
                    // filter rejects is still kept on invoices.
                    if (DetermineIfOptionShouldBePrinted(special.AppliedSpecialServiceCodes[i]))
                    {
                        serviceVals.Add(special.AppliedSpecialServiceCodes[i] + " " + ReflectionCopy.GetDescription(special.AppliedSpecialServices[i]));
                    }
                    else if (docType == DocumentType.INVOICE && special.AppliedSpecialServiceCodes[i] == "EL")
                    {
                        serviceVals.Add(special.AppliedSpecialServiceCodes[i] + " " + ReflectionCopy.GetDescription(special.AppliedSpecialServices[i]));
                    }
                }

                if (serviceVals.Count > 0)
                {
                    for (int i = 0; i < serviceVals.Count; i++)
                    {

                        switch (i)
                        {
                            case 0:
                            {
                                cd.Option1 = serviceVals[i];
                                break;
                            }
                            case 1:
                            {
                                cd.Option2 = serviceVals[i];
                                break;
                            }
                            case 2:
                            {
                                cd.Option3 = serviceVals[i];
                                break;
                            }
                            case 3:
                            {
                                cd.Option4 = serviceVals[i];
                                break;
                            }
                            case 4:
                            {
                                cd.Option5 = serviceVals[i];
                                break;
                            }
                        }
                    }
                }
            }

            // Insurance currency copies the document currency set earlier in BuildConsignment, so
            // it is unset when no currency was found there.
            if (special.Insurance != null && special.Insurance.Enabled)
            {
                cd.InsuranceValue = special.Insurance.Amount.ToString();
                cd.InsuranceCurrency = cd.Currency;
            }

            // The dangerous-goods flag is always written, either Y or N, with matching text.
            if (special.HazMat != null && special.HazMat.Enabled)
            {
                cd.DangerousGoods = "Y";
                cd.DangerousGoodsDescription = "DANGEROUS GOODS";
            }
            else
            {
                cd.DangerousGoods = "N";
                cd.DangerousGoodsDescription = "NON DANGEROUS GOODS";
            }
        }

        /// <summary>
        /// Sums positive package totals into kg and m3 strings formatted with the current culture;
        /// packages of 2.5 and 4 kg give 6.5. A package with a zero or negative total contributes
        /// nothing, and its TotalVolume or TotalWeight is reset to zero on the shipment's own
        /// Package object.
        /// </summary>
        private void ComputeTotals(ref ConsignmentDocument cd, List<BusinessObjects.Package> packages)
        {
            double totalWeight = 0;
            double totalVolume = 0;
            foreach (BusinessObjects.Package p in packages)
            {
                if (p.TotalVolume > 0)
                {
                    totalVolume += Convert.ToDouble(p.TotalVolume);
                }
                else
                {
                    p.TotalVolume = 0;
                }
                if (p.TotalWeight > 0)
                {
                    totalWeight += Convert.ToDouble(p.TotalWeight);
                }
                else
                {
                    p.TotalWeight = 0;
                }
            }
            cd.TotalVolumeInCubicMeters = new UnitsElement() { Text = totalVolume.ToString(), Units = "m3" };
            cd.TotalWeightInKg = new UnitsElement() { Text = totalWeight.ToString(), Units = "kg" };
        }

        /// <summary>
        /// Copies non-blank address fields into a printable contact and leaves blank ones unset.
        /// CountryCode is filled alongside Country only on invoices. Unlike the request overload,
        /// values are not wrapped and no dial code is added.
        /// </summary>
        private Contact BuildContact(Address add, DocumentType documentType)
        {
            Contact con = new Contact();
            if (!String.IsNullOrWhiteSpace(add.ContactName))
            {
                con.ContactName = add.ContactName;
            }
            if (!String.IsNullOrWhiteSpace(add.CompanyName))
            {
                con.CompanyName = add.CompanyName;
            }
            if (!String.IsNullOrWhiteSpace(add.Address1))
            {
                con.StreetAddress1 = add.Address1;
            }
            if (!String.IsNullOrWhiteSpace(add.Address2))
            {
                con.StreetAddress2 = add.Address2;
            }
            if (!String.IsNullOrWhiteSpace(add.Address3))
            {
                con.StreetAddress3 = add.Address3;
            }
            if (!String.IsNullOrWhiteSpace(add.City))
            {
                con.City = add.City;
            }
            if (!String.IsNullOrWhiteSpace(add.State))
            {
                con.Province = add.State;
            }
            if (!String.IsNullOrWhiteSpace(add.PostalCode))
            {
                con.Postcode = add.PostalCode;
            }
            if (!String.IsNullOrWhiteSpace(add.Country))
            {
                con.Country = add.Country;
                if (documentType == DocumentType.INVOICE) {
                    con.CountryCode = add.Country;
                }
            }
            if (!String.IsNullOrWhiteSpace(add.Telephone))
            {
                con.ContactTelephone = add.Telephone;
            }
            if (!String.IsNullOrWhiteSpace(add.AccountNumber))
            {
                con.Account = add.AccountNumber;
            }
            if (!String.IsNullOrWhiteSpace(add.TaxID))
            {
                con.VAT = add.TaxID;
            }
            if (!String.IsNullOrWhiteSpace(add.EmailAddress))
            {
                con.ContactEmail = add.EmailAddress;
            }

            return con;
        }

        /// <summary>
        /// The header is always flagged last with the lowercased text "true". The ship date falls
        /// back to the current local date when the shipment date is DateTime.MinValue or MaxValue;
        /// in the format string "/" is replaced by the current culture's date separator.
        /// </summary>
        private Header BuildHeader(Shipment shipment, DocumentType documentType)
        {
            Header head = null;
            if (shipment != null)
            {
                head = new Header() { Last = true.ToString().ToLower() };

                if (shipment.ShipDate != DateTime.MaxValue && shipment.ShipDate != DateTime.MinValue)
                {
                    head.ShipmentDate = shipment.ShipDate.ToString("dd/MM/yyyy");
                }
                else
                {
                    head.ShipmentDate = DateTime.Now.ToString("dd/MM/yyyy");
                }

                // Same returns rule as BuildConsignment, namely Returns enabled with no
                // ManifestID. It is recomputed here because the flag is not passed in, so the two
                // tests must stay in step.
                bool isReturns = false;
                if (shipment.Returns != null && shipment.Returns.Enabled && String.IsNullOrWhiteSpace(shipment.ManifestID))
                {
                    isReturns = true;
                }

                if (isReturns)
                {
                    Address add = null;
                    // Account for the returning sender: the Returns sender account, otherwise the
                    // outbound receiver's account.
                    string senderAccount = shipment.Returns.SenderAccountNumber;
                    if (String.IsNullOrWhiteSpace(senderAccount))
                    {
                        if (shipment.Receiver != null && !String.IsNullOrWhiteSpace(shipment.Receiver.AccountNumber))
                        {
                            senderAccount = shipment.Receiver.AccountNumber;
                        }
                    }
                    // add refers to shipment.Delivery itself, so the account and tax ID written
                    // here change the shipment's Delivery address. The Collection contact built
                    // from the same object just after carries them too, and the change stays on
                    // the shipment after this call.
                    if (shipment.Delivery != null && shipment.Delivery.Enabled && !String.IsNullOrWhiteSpace(shipment.Delivery.Country))
                    {
                        add = shipment.Delivery;
                        if (!String.IsNullOrWhiteSpace(senderAccount))
                        {
                            add.AccountNumber = senderAccount;
                        }
                        if (shipment.Receiver != null && !String.IsNullOrWhiteSpace(shipment.Receiver.TaxID))
                        {
                            add.TaxID = shipment.Receiver.TaxID;
                        }

                        head.Sender = BuildContact(add, documentType);
                        head.Collection = BuildContact(shipment.Delivery, documentType);
                    }
                    else if (shipment.Receiver != null && shipment.Receiver.Enabled && !String.IsNullOrWhiteSpace(shipment.Receiver.Country))
                    {
                        // The same in-place write lands on shipment.Receiver, which
                        // BuildConsignment later reads as a contact and barcode address. Here the
                        // tax ID is left unchanged.
                        add = shipment.Receiver;
                        if (!String.IsNullOrWhiteSpace(senderAccount))
                        {
                            add.AccountNumber = senderAccount;
                        }

                        head.Sender = BuildContact(add, documentType);
                        head.Collection = BuildContact(shipment.Receiver, documentType);
                    }
                }
                else
                {
                    // Outbound header: the sender contact when it is enabled with a country, and
                    // the collection from an enabled pickup with a country, otherwise from the
                    // sender. That fallback calls BuildContact on shipment.Sender without the
                    // enabled or country test, so Sender must be non-null.
                    if (shipment.Sender != null && shipment.Sender.Enabled && !String.IsNullOrWhiteSpace(shipment.Sender.Country))
                    {
                        head.Sender = BuildContact(shipment.Sender, documentType);
                    }

                    if (shipment.Pickup != null && shipment.Pickup.Enabled && !String.IsNullOrWhiteSpace(shipment.Pickup.Country))
                    {
                        head.Collection = BuildContact(shipment.Pickup, documentType);
                    }
                    else
                    {
                        head.Collection = BuildContact(shipment.Sender, documentType);
                    }
                }
            }
            return head;
        }

        private void ConvertSpecialInstructions(ref ConsignmentDocument doc, string deliveryInstructions)
        {
            if (!String.IsNullOrWhiteSpace(deliveryInstructions))
            {
                List<string> instructions = SplitText(deliveryInstructions, 65);

                if (instructions != null && instructions.Count > 0)
                {
                    if (!String.IsNullOrEmpty(instructions[0]))
                    {
                        doc.SpecialInstructionsLine1 = instructions[0];
                    }
                    if (instructions.Count > 1 && !String.IsNullOrEmpty(instructions[1]))
                    {
                        doc.SpecialInstructionsLine2 = instructions[1];
                    }
                    if (instructions.Count > 2 && !String.IsNullOrEmpty(instructions[2]))
                    {
                        doc.SpecialInstructionsLine3 = instructions[2];
                    }
                    if (instructions.Count > 3 && !String.IsNullOrEmpty(instructions[3]))
                    {
                        doc.SpecialInstructionsLine4 = instructions[3];
                    }
                }
            }
        }

        #region Constructor
        /// <summary>
        /// Calls the base constructor and keeps the injected container, logger and event
        /// aggregator.
        /// </summary>
        public ExpressConnectBuilder(IUnityContainer container, ILogger logger, IEventAggregator eventAggregator)
            : base()
        {
            _Container = container;
            _Logger = logger;
            _EventAggregator = eventAggregator;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// A null shipment yields an empty request with no login or batch. The activity block is
        /// added only when the shipment has a reference, because every activity entry is keyed by
        /// that reference.
        /// </summary>
        public ExpressConnectRequest BuildExpressConnectRequest(Shipment shipment)
        {
            ExpressConnectRequest expConnRequest = new ExpressConnectRequest();
            if (shipment != null)
            {
                expConnRequest = new ExpressConnectRequest()
                {
                    Login = BuildLogin(),
                    ConsignmentBatch = BuildConsignmentBatch(shipment)
                };

                if (!String.IsNullOrWhiteSpace(shipment.Reference))
                {
                    expConnRequest.Activity = BuildActivity(shipment.Reference);
                }
            }

            return expConnRequest;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Every request carries the same fixed literal login values.
        /// </summary>
        private Login BuildLogin()
        {
            return new Login()
            {
                Company = "YOUR_COMPANY_ID",
                Password = "YOUR_PASSWORD",
                AppID = "EC",
                AppVersion = "3.0"
            };
        }

        /// <summary>
        /// Create, ship and the four print requests (manifest, label, invoice and connote) all use
        /// the same reference with type CONNUMBER, so the value passed in is sent as a consignment
        /// number even though the caller passes shipment.Reference.
        /// </summary>
        private Activity BuildActivity(string reference)
        {
            Activity ac = new Activity()
            {
                Create = new ActivityRequest()
                {
                    Reference = reference,
                    ReferenceType = ActivityRequestReferenceType.CONNUMBER

                },
                Ship = new ActivityRequest()
                {
                    Reference = reference,
                    ReferenceType = ActivityRequestReferenceType.CONNUMBER
                },
                Print = new ActivityPrint()
                {
                    Manifest = new ActivityRequest()
                    {
                        Reference = reference,
                        ReferenceType = ActivityRequestReferenceType.CONNUMBER
                    },
                    Label = new ActivityRequest()
                    {
                        Reference = reference,
                        ReferenceType = ActivityRequestReferenceType.CONNUMBER
                    },
                    Invoice = new ActivityRequest()
                    {
                        Reference = reference,
                        ReferenceType = ActivityRequestReferenceType.CONNUMBER
                    },
                    ConNote = new ActivityRequest()
                    {
                        Reference = reference,
                        ReferenceType = ActivityRequestReferenceType.CONNUMBER
                    }
                }
            };

            return ac;
        }

        /// <summary>
        /// A batch always holds exactly one consignment. ConRef here and CustomerRef in the details
        /// both come from shipment.Reference.
        /// </summary>
        private Request.ConsignmentBatch BuildConsignmentBatch(Shipment shipment)
        {
            Request.ConsignmentBatch cb = new Request.ConsignmentBatch();
            if (shipment != null)
            {
                cb.Sender = BuildSender(shipment);
                cb.Consignments = new List<Consignment>();
                Consignment cons = new Consignment();
                if (!String.IsNullOrWhiteSpace(shipment.Reference))
                {
                    cons.ConRef = WrapTextWithCDATA(shipment.Reference);
                }
                cons.Details = BuildConsignmentDetails(shipment);
                cb.Consignments.Add(cons);
            }

            return cb;
        }

        /// <summary>
        /// Unlike the printed document, the currency comes from the shipment with no invoice
        /// fallback, options are raw codes without descriptions or a five-entry cap, and no returns
        /// switch applies. Description is set only when there are packages. shipment.Currency is
        /// read without a null test, so it must be set.
        /// </summary>
        private Details BuildConsignmentDetails(Shipment shipment)
        {
            Details det = new Details();
            if (!String.IsNullOrWhiteSpace(shipment.Reference))
            {
                det.CustomerRef = WrapTextWithCDATA(shipment.Reference);
            }
            if (!String.IsNullOrWhiteSpace(shipment.DeliveryInstructions))
            {
                det.DeliveryInstructions = WrapTextWithCDATA(shipment.DeliveryInstructions);
            }
            // Only a null PaymentType is skipped; unlike the document path, a NONE value is still
            // converted.
            if (shipment.PaymentType != null)
            {
                det.PaymentIndicator = ReflectionCopy.GetPELVAVIOConversion(shipment.PaymentType.PaymentType);
            }

            if (shipment.SpecialServices != null && shipment.SpecialServices.AppliedSpecialServices != null && shipment.SpecialServices.AppliedSpecialServices.Count > 0)
            {
                det.Options = BuildOptions(shipment.SpecialServices);
            }

            if (shipment.Packages != null && shipment.Packages.Count > 0)
            {
                det.Items = shipment.Packages.Count.ToString();
                det.Packages = BuildPackages(shipment);
                // Totals are summed after the package list is built; this overload leaves the
                // shipment's packages untouched.
                ComputeTotals(ref det, shipment);
                if (!String.IsNullOrWhiteSpace(shipment.GoodDescription))
                {
                    det.Description = WrapTextWithCDATA(shipment.GoodDescription);
                }
            }
            // Service carries only the product code, not the code-and-name text used on documents.
            ConvertService(ref det, shipment);
            det.Currency = shipment.Currency.CurrencyAbbrev;
            
            // Receiver and delivery contacts are sent only when enabled with a country.
            if (shipment.Receiver != null && shipment.Receiver.Enabled && !String.IsNullOrWhiteSpace(shipment.Receiver.Country))
            {
                det.Receiver = BuildContact(shipment.Receiver);
            }
            if (shipment.Delivery != null && shipment.Delivery.Enabled && !String.IsNullOrWhiteSpace(shipment.Delivery.Country))
            {
                det.Delivery = BuildContact(shipment.Delivery);
            }

            // A zero commodity type is treated as not set, as on the document path.
            if (shipment.DocumentCommodityType != 0)
            {
                det.ConType = ReflectionCopy.GetPELVAVIOConversion(shipment.DocumentCommodityType);
            }

            return det;
        }

        /// <summary>
        /// Uses the same rule as the document overload, summing positive totals only, but stores
        /// bare strings without units, formatted with the current culture.
        /// </summary>
        private void ComputeTotals(ref Details d, Shipment shipment)
        {
            double weight = 0;
            double volume = 0;
            foreach (BusinessObjects.Package p in shipment.Packages)
            {
                if (p.TotalVolume > 0)
                {
                    volume += Convert.ToDouble(p.TotalVolume);
                }
                if (p.TotalWeight > 0)
                {
                    weight += Convert.ToDouble(p.TotalWeight);
                }
            }
            d.TotalVolumeInCubicMeters = volume.ToString();
            d.TotalWeightInKg = weight.ToString();
        }

        private void ConvertService(ref Details d, Shipment shipment)
        {
            if (shipment.Service != null)
            {
                if (!String.IsNullOrWhiteSpace(shipment.Service.Division))
                {
                    d.Division = shipment.Service.Division;
                }
                if (!String.IsNullOrWhiteSpace(shipment.Service.ProductCode))
                {
                    d.Service = shipment.Service.ProductCode;
                }
            }
        }

        /// <summary>
        /// Keeps every non-blank code in order, with no print filter and no descriptions. The
        /// caller tests only AppliedSpecialServices, so AppliedSpecialServiceCodes must also be
        /// non-null.
        /// </summary>
        private List<string> BuildOptions(SpecialServices special)
        {
            List<string> ops = new List<string>();
      
            foreach (string code in special.AppliedSpecialServiceCodes)
            {
                if (!String.IsNullOrWhiteSpace(code))
                {
                    ops.Add(code);
                }
            }

            return ops;
        }

        /// <summary>
        /// Builds one request package per shipment package, with no cap. Centimetre dimensions are
        /// multiplied by 0.01, so 120 cm becomes 1.2 m, subject to double rounding. Package weight
        /// comes from Weight, while the totals use TotalWeight.
        /// </summary>
        private List<Request.Package> BuildPackages(Shipment shipment)
        {
            List<Request.Package> pkgs = new List<Request.Package>();
            foreach(BusinessObjects.Package p in shipment.Packages)
            {
                Request.Package pkg = new Request.Package();
                if(p.Weight > 0)
                {
                    pkg.WeightInKg = Convert.ToDouble(p.Weight);
                }
                // TotalNumberOfPackages carries the package's Quantity and stays unset when that
                // is zero or negative.
                if(p.Quantity > 0)
                {
                    pkg.TotalNumberOfPackages = p.Quantity.ToString();
                }
                if(p.Dimensions != null)
                {
                    if (p.Dimensions.Length > 0)
                    {
                        pkg.LengthInMeters = Convert.ToDouble(p.Dimensions.Length) * 0.01;
                    }
                    if (p.Dimensions.Width > 0)
                    {
                        pkg.WidthInMeters = Convert.ToDouble(p.Dimensions.Width) * 0.01;
                    }
                    if (p.Dimensions.Height > 0)
                    {
                        pkg.HeightInMeters = Convert.ToDouble(p.Dimensions.Height) * 0.01;
                    }
                }
                if(!String.IsNullOrWhiteSpace(p.PackagingDescription))
                {
                    pkg.Description = WrapTextWithCDATA(p.PackagingDescription);
                }
                if(p.Articles != null && p.Articles.Count > 0)
                {
                    pkg.Articles = BuildPackageArticles(p);
                }

                pkgs.Add(pkg);
            }

            return pkgs;
        }

        /// <summary>
        /// Per-item weight and value are copied as stored, not multiplied by quantity as on the
        /// printed document, and only the first invoice description line is sent. If Quantity holds
        /// a fraction, Convert.ToInt32 rounds to nearest with ties to even (2.5 gives 2, 2.7 gives
        /// 3), whereas the document side floors.
        /// </summary>
        private List<Request.Article> BuildPackageArticles(BusinessObjects.Package p)
        {
            List<Request.Article> arts = new List<Request.Article>();
            foreach(BusinessObjects.PELVAVIOArticle a in p.Articles)
            {
                Request.Article art = new Request.Article();
                if(!String.IsNullOrWhiteSpace(a.OriginCountryCode))
                {
                    art.Country = a.OriginCountryCode;
                }
                if(!String.IsNullOrWhiteSpace(a.Description))
                {
                    art.Description = WrapTextWithCDATA(a.Description);
                }
                if(!String.IsNullOrWhiteSpace(a.InvoiceDescription1))
                {
                    art.InvoiceDescription = WrapTextWithCDATA(a.InvoiceDescription1);
                }
                if(!String.IsNullOrWhiteSpace(a.HarmonizedCode))
                {
                    art.HTS = WrapTextWithCDATA(a.HarmonizedCode);
                }
                if(a.ItemWeight > 0)
                {
                    art.Weight = Convert.ToDecimal(a.ItemWeight);
                }
                if(a.ItemValue != null && a.ItemValue.Amount > 0)
                {
                    art.InvoiceValue = Convert.ToDecimal(a.ItemValue.Amount);
                }
                if(a.Quantity > 0)
                {
                    art.Items = Convert.ToInt32(a.Quantity);
                }

                arts.Add(art);
            }

            return arts;
        }
        
        /// <summary>
        /// Without an enabled sender the request gets an empty Sender with no collection block.
        /// </summary>
        private Sender BuildSender(Shipment shipment)
        {
            Sender sen = new Sender();
            if (shipment != null && shipment.Sender != null && shipment.Sender.Enabled && shipment.Sender != null)
            {
                sen = InitializeSender(shipment.Sender);
                sen.Collection = BuildCollection(shipment);
            }
            return sen;
        }

        /// <summary>
        /// The ship date is the shipment date unless it is DateTime.MinValue or MaxValue, in which
        /// case the current local date is used. The collection address is an enabled pickup with a
        /// country, otherwise the sender. Its account is cleared after BuildContact, so no account
        /// number goes out with it. Both collection windows and the instruction text are fixed
        /// literals.
        /// </summary>
        private Collection BuildCollection(Shipment shipment)
        {
            Collection coll = new Collection();
            if (shipment.ShipDate != DateTime.MaxValue && shipment.ShipDate != DateTime.MinValue)
            {
                coll.ShipDate = WrapTextWithCDATA(shipment.ShipDate.ToString("dd/MM/yyyy"));
            }
            else
            {
                coll.ShipDate = DateTime.Now.ToString("dd/MM/yyyy");
            }
            if (shipment.Pickup != null && shipment.Pickup.Enabled && !String.IsNullOrWhiteSpace(shipment.Pickup.Country))
            {
                coll.CollectionAddress = BuildContact(shipment.Pickup);
            }
            else
            {
                coll.CollectionAddress = BuildContact(shipment.Sender);
            }
            coll.CollectionAddress.Account = null;
            coll.PreferredCollectTime = new CollectTime() { From = WrapTextWithCDATA("09:00"), To = WrapTextWithCDATA("10:00") };
            coll.AlternateCollectTime = new CollectTime() { From = WrapTextWithCDATA("15:00"), To = WrapTextWithCDATA("16:00") };
            coll.CollectionInstructions = WrapTextWithCDATA("Nothing to see here");

            return coll;
        }

        /// <summary>
        /// Builds the request-side contact: each non-blank field goes through WrapTextWithCDATA,
        /// and ContactDialCode gets the same fixed literal for every address, regardless of its
        /// country or telephone.
        /// </summary>
        private Contact BuildContact(Address add)
        {
            Contact con = new Contact();
            if (!String.IsNullOrWhiteSpace(add.ContactName))
            {
                con.ContactName = WrapTextWithCDATA(add.ContactName);
            }
            if (!String.IsNullOrWhiteSpace(add.CompanyName))
            {
                con.CompanyName = WrapTextWithCDATA(add.CompanyName);
            }
            if (!String.IsNullOrWhiteSpace(add.Address1))
            {
                con.StreetAddress1 = WrapTextWithCDATA(add.Address1);
            }
            if (!String.IsNullOrWhiteSpace(add.Address2))
            {
                con.StreetAddress2 = WrapTextWithCDATA(add.Address2);
            }
            if (!String.IsNullOrWhiteSpace(add.Address3))
            {
                con.StreetAddress3 = WrapTextWithCDATA(add.Address3);
            }
            if (!String.IsNullOrWhiteSpace(add.City))
            {
                con.City = WrapTextWithCDATA(add.City);
            }
            if (!String.IsNullOrWhiteSpace(add.State))
            {
                con.Province = WrapTextWithCDATA(add.State);
            }
            if (!String.IsNullOrWhiteSpace(add.PostalCode))
            {
                con.Postcode = WrapTextWithCDATA(add.PostalCode);
            }
            if (!String.IsNullOrWhiteSpace(add.Country))
            {
                con.Country = WrapTextWithCDATA(add.Country);
            }
            // The dial code is written even when the address has no telephone.
            con.ContactDialCode = WrapTextWithCDATA("01827");
            if (!String.IsNullOrWhiteSpace(add.Telephone))
            {
                con.ContactTelephone = WrapTextWithCDATA(add.Telephone);
            }
            if (!String.IsNullOrWhiteSpace(add.AccountNumber))
            {
                con.Account = WrapTextWithCDATA(add.AccountNumber);
            }
            if (!String.IsNullOrWhiteSpace(add.TaxID))
            {
                con.VAT = WrapTextWithCDATA(add.TaxID);
            }
            if (!String.IsNullOrWhiteSpace(add.EmailAddress))
            {
                con.ContactEmail = WrapTextWithCDATA(add.EmailAddress);
            }

            return con;
        }

        /// <summary>
        /// Fills the request Sender using the same field rules as BuildContact(Address), including
        /// the fixed dial code. BuildSender attaches Collection afterwards.
        /// </summary>
        private Sender InitializeSender(Address add)
        {
            Sender s = new Sender();
            if (!String.IsNullOrWhiteSpace(add.ContactName))
            {
                s.ContactName = WrapTextWithCDATA(add.ContactName);
            }
            if (!String.IsNullOrWhiteSpace(add.CompanyName))
            {
                s.CompanyName = WrapTextWithCDATA(add.CompanyName);
            }
            if (!String.IsNullOrWhiteSpace(add.Address1))
            {
                s.StreetAddress1 = WrapTextWithCDATA(add.Address1);
            }
            if (!String.IsNullOrWhiteSpace(add.Address2))
            {
                s.StreetAddress2 = WrapTextWithCDATA(add.Address2);
            }
            if (!String.IsNullOrWhiteSpace(add.Address3))
            {
                s.StreetAddress3 = WrapTextWithCDATA(add.Address3);
            }
            if (!String.IsNullOrWhiteSpace(add.City))
            {
                s.City = WrapTextWithCDATA(add.City);
            }
            if (!String.IsNullOrWhiteSpace(add.State))
            {
                s.Province = WrapTextWithCDATA(add.State);
            }
            if (!String.IsNullOrWhiteSpace(add.PostalCode))
            {
                s.Postcode = WrapTextWithCDATA(add.PostalCode);
            }
            if (!String.IsNullOrWhiteSpace(add.Country))
            {
                s.Country = WrapTextWithCDATA(add.Country);
            }
            s.ContactDialCode = WrapTextWithCDATA("01827");
            if (!String.IsNullOrWhiteSpace(add.Telephone))
            {
                s.ContactTelephone = WrapTextWithCDATA(add.Telephone);
            }
            if (!String.IsNullOrWhiteSpace(add.AccountNumber))
            {
                s.Account = WrapTextWithCDATA(add.AccountNumber);
            }
            if (!String.IsNullOrWhiteSpace(add.TaxID))
            {
                s.VAT = WrapTextWithCDATA(add.TaxID);
            }
            if (!String.IsNullOrWhiteSpace(add.EmailAddress))
            {
                s.ContactEmail = WrapTextWithCDATA(add.EmailAddress);
            }

            return s;
        }
        #endregion
    }
}
