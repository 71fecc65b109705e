/*
 * Turns a Shipment into express-label data in three forms: a web-service request
 * (BuildExpressLabelRequest), a label response assembled locally (BuildExpressLabelLabel) and an
 * error label (BuildErrorLabel). Outside returns, the sender comes from Pickup and then Sender,
 * and the destination from Delivery and then Receiver. An address is used only when it is enabled
 * and has a country, and it is copied with per-field length limits. Only packages whose UniqueID
 * is in the caller's list become piece lines or piece labels, but each is numbered by its position
 * in the full package list. Returns reverse the addresses and the payer, and take the consignment
 * number, service, options and instructions from the Returns block. RalriNia shipments get an
 * extra block with a PDF417 barcode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Services;
using System.Globalization;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using Unity;
using Consignment = PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request.Consignment;

namespace PELVAVIO.Shipping.ShippingProvider.Utilities
{
    public class ExpressLabelBuilder:BuilderBase ,IExpressLabelBuilder
    {
        /// <summary>
        /// Stored by the constructor and used again by GetConfigurationItemValue, which resolves
        /// every registered ITNTConfigurationItem through it.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Resolved through TryResolve, so it is null when the container has no registration or
        /// resolution throws.
        /// </summary>
        private ITNTConfigurationItems _Configuration;
        /// <summary>
        /// May be null for the same reason as _Configuration, which is why LogPerformance checks it
        /// before every write.
        /// </summary>
        private ITNTShipmentProcessLogging _PELVAVIOServiceLogger;

        /// <summary>
        /// Builds a label describing a shipment that could not be processed
        /// </summary>
        /// <param name="shipment"></param>
        /// <param name="errors"></param>
        /// <returns></returns>
        public ErrorLabel BuildErrorLabel(Shipment shipment, List<PELVAVIOMessage> errors)
        {
            // A label is returned even for a null shipment and an empty error list; in that case
            // it just has no fields set.
            ErrorLabel label = new ErrorLabel();
            if (shipment != null)
            {
                if (!string.IsNullOrWhiteSpace(shipment.ConsignmentNumber))
                {
                    label.ConsignmentNumber = shipment.ConsignmentNumber;
                }
                // Same sender choice as the request builder: Pickup wins over Sender only if it is
                // enabled and has a non-blank country; otherwise Sender is used under the same
                // test, or Sender stays unset.
                if (shipment.Pickup != null && shipment.Pickup.Enabled && !String.IsNullOrWhiteSpace(shipment.Pickup.Country))
                {
                    label.Sender = ConvertContact(shipment.Pickup, false);
                }
                else if (shipment.Sender != null && shipment.Sender.Enabled && !String.IsNullOrWhiteSpace(shipment.Sender.Country))
                {
                    label.Sender = ConvertContact(shipment.Sender, false);
                }
                if (shipment.Delivery != null && shipment.Delivery.Enabled && !String.IsNullOrWhiteSpace(shipment.Delivery.Country))
                {
                    label.Delivery = ConvertContact(shipment.Delivery, false);
                }
                else if (shipment.Receiver != null && shipment.Receiver.Enabled && !String.IsNullOrWhiteSpace(shipment.Receiver.Country))
                {
                    label.Delivery = ConvertContact(shipment.Receiver, false);
                }
                // The product is gated on ProductCode, yet ID takes ProductName and Value takes
                // Description, the same mapping BuildConsignmentLabel uses.
                if (shipment.Service != null && !String.IsNullOrWhiteSpace(shipment.Service.ProductCode))
                {
                    label.Product = new ElementWithAttribute();
                    label.Product.ID = shipment.Service.ProductName;
                    label.Product.Value = shipment.Service.Description;
                }
                if (!string.IsNullOrWhiteSpace(shipment.Reference))
                {
                    label.Reference = shipment.Reference;
                }
            }
            // Only the first message is shown; with errors of "A" and "B", Error becomes "A".
            if (errors != null && errors.Count > 0)
            {
                label.Error = errors[0].Message;
            }
            return label;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ExpressLabelBuilder(IUnityContainer container, ILogger logger, IEventAggregator eventAggregator)
        {
            _Container = container;
            _Logger = logger;
            _EventAggregator = eventAggregator;
            // Both optional services are looked up once here, so a registration added to the
            // container later is not picked up by this instance.
            _Configuration = TryResolve<ITNTConfigurationItems>();
            _PELVAVIOServiceLogger = TryResolve<ITNTShipmentProcessLogging>();
        }

        /// <summary>
        /// Try to resolve type registerd in container
        /// </summary>
        private T TryResolve<T>()
        {
            // Any exception from Resolve is swallowed and turned into default(T), which is null
            // for the interface types used here. Callers must therefore expect null rather than an
            // exception.
            try
            {
                return _Container.Resolve<T>();
            }
            catch (Exception)
            {

                return default(T);

            }
        }

        public void LogPerformance(string msg)
        {
            // Blank is allowed but null and empty messages are skipped; every message is tagged
            // with the fixed source name on the next line.
            if (_PELVAVIOServiceLogger != null && !string.IsNullOrEmpty(msg))
            {
                _PELVAVIOServiceLogger.LogMessage("ShippingProvider.ExpressLabelBuilder", msg);
            }
        }

        /// <summary>
        /// Creates a request for Express Label XML method
        /// </summary>
        public ExpressLabelRequest BuildExpressLabelRequest(Shipment shipment, List<string> packageIDsToPrint)
        {
            LogPerformance("Start BuildExpressLabelRequest");
            ExpressLabelRequest request = new ExpressLabelRequest();
            // When the shipment is null or no package IDs are given, the request is returned with
            // Consignments left unset rather than as an empty list. The request always holds at
            // most one consignment.
            if (shipment != null && packageIDsToPrint != null && packageIDsToPrint.Count > 0)
            {
                request.Consignments = new List<Consignment>();
                Consignment con = new Consignment();
                //Identifiers
                con.ConsignmentIdentity = ConvertConsignmentIdentity(shipment);

                if (shipment.Pickup != null && shipment.Pickup.Enabled && !String.IsNullOrWhiteSpace(shipment.Pickup.Country))
                {
                    con.Sender = ConvertContactRequest(shipment.Pickup);
                }
                else
                {
                    if (shipment.Sender != null && shipment.Sender.Enabled && !String.IsNullOrWhiteSpace(shipment.Sender.Country))
                    {                       
                        con.Sender = ConvertContactRequest(shipment.Sender);
                    }
                }
                // The delivery contact (e-mail, name, digits-only phone) is taken from the same
                // address chosen for the delivery address, so the two always describe one party.
                if (shipment.Delivery != null && shipment.Delivery.Enabled && !String.IsNullOrWhiteSpace(shipment.Delivery.Country))
                {                    
                    con.Delivery = ConvertContactRequest(shipment.Delivery);
                    con.DeliveryContact = ConvertDeliveryContact(shipment.Delivery);
                }
                else
                {
                    if (shipment.Receiver != null && shipment.Receiver.Enabled && !String.IsNullOrWhiteSpace(shipment.Receiver.Country))
                    {                       
                        con.Delivery = ConvertContactRequest(shipment.Receiver);
                        con.DeliveryContact = ConvertDeliveryContact(shipment.Receiver);
                    }
                }
                // The time is written as year-month-day, then a literal T, then 24-hour time with
                // seconds, using en-US culture. Dates equal to DateTime.MinValue or MaxValue are
                // treated as "not set" and the field is left out.
                if (shipment.ShipDate != null && !shipment.ShipDate.Equals(DateTime.MinValue) && !shipment.ShipDate.Equals(DateTime.MaxValue))
                {
                    con.CollectionDateTime = shipment.ShipDate.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.GetCultureInfo("en-US"));
                }
                // The account always comes from shipment.Sender or shipment.Receiver, not from
                // Pickup or Delivery, even when those were used as the addresses. Payment types
                // other than SENDER and RECIEVER set the terms but no account.
                if (shipment.PaymentType != null && shipment.PaymentType.PaymentType != PaymentTypes.NONE)
                {
                    con.TermsOfPayment = shipment.PaymentType.PaymentType.GetPELVAVIOConversion();
                    if (shipment.PaymentType.PaymentType == PaymentTypes.SENDER)
                    {
                        con.Account = ConvertAccount(shipment.Sender);
                    }
                    else if (shipment.PaymentType.PaymentType == PaymentTypes.RECIEVER)
                    {
                        con.Account = ConvertAccount(shipment.Receiver);
                    }
                }
                //Product
                
                con.Product = BuildProduct(shipment);
                //Packages
                ConvertPackages(ref con, shipment, packageIDsToPrint);

                //COD
                if (shipment.SpecialServices != null && shipment.SpecialServices.COD != null && shipment.SpecialServices.COD.Value != null && shipment.SpecialServices.COD.Value.Amount > 0)
                {
                    // This block runs only for a positive amount. Currency and collection type are
                    // read without null checks, so a COD value with an amount also needs a
                    // Currency.
                    string amount = Convert.ToString(shipment.SpecialServices.COD.Value.Amount, CultureInfo.InvariantCulture);
                    // The amount is formatted with the invariant culture, so the decimal separator
                    // is always "." and a whole amount such as "1234" passes through as it is.
                    if (amount.Length > 3)
                    {
                        int placeHolder;
                        bool ndpTest = int.TryParse(amount.Substring(amount.Length - 3, 1), out placeHolder);
                        if (!ndpTest)
                        {
                            // Only a non-digit in the third-from-last position is taken as the
                            // decimal separator. Amounts of three characters or fewer are sent
                            // unchanged.
                            amount = amount.Replace(amount.Substring(amount.Length - 3, 1), ".");
                        }
                    }
                    con.CashAmount = amount;
                    con.CashCurrency = shipment.SpecialServices.COD.Value.Currency.CurrencyAbbrev;
                    con.CashType = shipment.SpecialServices.COD.CollectionType.GetTNTAPIConversion();
                }
                //Special Instructions
                if (!string.IsNullOrWhiteSpace(shipment.DeliveryInstructions))
                {
                    // Instructions are passed whole to WrapTextWithCDATA without a length limit.
                    // Blank instructions leave the element unset.
                    con.SpecialInstructions = WrapTextWithCDATA(shipment.DeliveryInstructions);
                }

                //Customs Controlled
                if (shipment.CustomsControlled)
                {
                    // CustomControlled is only ever set to "Y"; a shipment that is not customs
                    // controlled leaves it unset rather than sending a negative value.
                    con.CustomControlled = "Y";
                }
                request.Consignments.Add(con);
            }
            LogPerformance("End BuildExpressLabelRequest");
            return request;
        }

        /// <summary>
        /// Converts Shipment Identifiers
        /// </summary>
        private ConsignmentIdentity ConvertConsignmentIdentity(Shipment shipment)
        {
            // The shipment is assumed non-null here; BuildExpressLabelRequest has already checked
            // it.
            ConsignmentIdentity ci = new ConsignmentIdentity();
            if (!string.IsNullOrWhiteSpace(shipment.ConsignmentNumber))
            {
                ci.ConsignmentNumber = shipment.ConsignmentNumber;
            }
            if (!String.IsNullOrWhiteSpace(shipment.Reference))
            {
                // The reference is limited to 24 characters through ShortenString and then
                // wrapped. This is the only WrapTextWithCDATA call here that passes 0 as its
                // second argument.
                ci.CustomerReference = WrapTextWithCDATA(ShortenString(shipment.Reference,24),0);
            }            
            return ci;
        }

        /// <summary>
        /// Converts Shipment Packages to the XML Request Format
        /// </summary>
        private void ConvertPackages(ref Consignment con, Shipment ship, List<string> packageIDsToPrint)
        {
            con.PieceLines = new List<PieceLine>();
            if (ship.Packages != null && ship.Packages.Count > 0)
            {
                // This counts every package, not only the printed ones. With packages A, B and C
                // and only B and C listed, TotalNumberOfPieces is "3", and the two lines get
                // identifiers "2" and "3".
                con.TotalNumberOfPieces = ship.Packages.Count.ToString();
                for (int i = 0; i < ship.Packages.Count; i++)
                {
                    if (packageIDsToPrint.Contains(ship.Packages[i].UniqueID))
                    {
                        PieceLine p = new PieceLine();
                        p.Identifier = (i + 1).ToString();
                        p.PieceMeasurement = BuildPieceMeasurement(ship.Packages[i]);
                        // The description comes from the first source that is not blank: the
                        // package's PackagingDescription (wrapped, limit 30), then the shipment's
                        // GoodDescription (limit 30, not wrapped), then the piece identifier
                        // itself, so the field is never empty.
                        if (!String.IsNullOrWhiteSpace(ship.Packages[i].PackagingDescription))
                        {
                            p.GoodsDescription = WrapTextWithCDATA(ship.Packages[i].PackagingDescription, 30);
                        }
                        else if (!String.IsNullOrWhiteSpace(ship.GoodDescription))
                        {
                            p.GoodsDescription = ShortenString(ship.GoodDescription, 30);
                        }
                        else
                        {
                            p.GoodsDescription = ShortenString(p.Identifier, 30);
                        }
                        // Each piece line holds exactly one Piece, built from the same package
                        // index i.
                        p.Pieces = new List<Piece>();
                        p.Pieces.Add(BuildPiece(ship, i));
                        con.PieceLines.Add(p);
                    }
                }
            }
        }

        /// <summary>
        /// Convert Piece Measurement
        /// </summary>
        private PieceMeasurement BuildPieceMeasurement(Package package)
        {
            PieceMeasurement pm = new PieceMeasurement();
            if (package.Dimensions != null)
            {
                if (package.Dimensions.Length != null && package.Dimensions.Length > 0)
                {
                    pm.Length = Convert.ToDouble(package.Dimensions.Length) * 0.01;
                }
                if (package.Dimensions.Height != null && package.Dimensions.Height > 0)
                {
                    pm.Height = Convert.ToDouble(package.Dimensions.Height) * 0.01;
                }
                if (package.Dimensions.Width != null && package.Dimensions.Width > 0)
                {
                    pm.Width = Convert.ToDouble(package.Dimensions.Width) * 0.01;
                }
            }
            if (package.Weight != null && package.Weight > 0)
            {
                pm.Weight = Convert.ToDouble(package.Weight);
            }
            return pm;
        }

         /// <summary>
        /// Build A Piece and Reference
        /// </summary>
        private Piece BuildPiece(Shipment ship, int i)
        {
            Piece pce = new Piece();
            pce.SequenceNumbers = (i + 1).ToString();
            if (!string.IsNullOrWhiteSpace(ship.Packages[i].Reference))
            {
                pce.PieceReference = WrapTextWithCDATA(ShortenString(ship.Packages[i].Reference, 24));
            }
            else if (!string.IsNullOrWhiteSpace(ship.Reference))
            {
                pce.PieceReference = WrapTextWithCDATA(ShortenString(ship.Reference, 24));
            }
            return pce;
        }

        /// <summary>
        /// Build the Product node
        /// </summary>
        private Product BuildProduct(Shipment shipment)
        {
            Product p = new Product();
            if (shipment.Service != null)
            {
                if (!String.IsNullOrWhiteSpace(shipment.Service.LineOfBusiness))
                {
                    p.LineOfBusiness = shipment.Service.LineOfBusiness;
                }
                if (!String.IsNullOrWhiteSpace(shipment.Service.GroupID))
                {
                    p.GroupId = shipment.Service.GroupID;
                }
                if (!String.IsNullOrWhiteSpace(shipment.Service.SubGroup))
                {
                    p.SubGroupId = shipment.Service.SubGroup;
                }
                if (!String.IsNullOrWhiteSpace(shipment.Service.ProductName))
                {
                    p.ID = ShortenString(shipment.Service.ProductName, 4);
                }
            }
            // NONE leaves Type unset; any other commodity value goes through
            // GetPELVAVIOConversion.
            if (shipment.DocumentCommodityType != CommodityDocuments.NONE)
            {
                p.Type = shipment.DocumentCommodityType.GetPELVAVIOConversion();
            }
            if (shipment.SpecialServices != null && shipment.SpecialServices.AppliedSpecialServiceCodes != null && shipment.SpecialServices.AppliedSpecialServiceCodes.Count > 0)
            {
                p.Option = BuildOptions(shipment.SpecialServices);
            }
            return p;
        }

        /// <summary>
        /// Applies Applicable Special Service Codes
        /// </summary>
        private List<string> BuildOptions(SpecialServices special)
        {
            List<string> opts = new List<string>();
            if (special != null && special.AppliedSpecialServiceCodes != null && special.AppliedSpecialServiceCodes.Count > 0)
            {
                foreach (string s in special.AppliedSpecialServiceCodes)
                {
                    if (!string.IsNullOrWhiteSpace(s))
                    {
                        if (DetermineIfOptionShouldBePrinted(s))
                        {
                            opts.Add(ShortenString(s, 3));
                        }
                    }
                }
            }
            return opts;
        }

        /// <summary>
        /// Converts Address to Contact (Delivery)
        /// </summary>
        private Contact ConvertDeliveryContact(Address add)
        {
            Contact contact = new Contact();
            if (!string.IsNullOrWhiteSpace(add.EmailAddress))
            {
                contact.EmailAddress = WrapTextWithCDATA(add.EmailAddress);
            }
            if (!string.IsNullOrWhiteSpace(add.ContactName))
            {
                contact.Name = WrapTextWithCDATA(add.ContactName,22);
            }
            if (!string.IsNullOrWhiteSpace(add.Telephone))
            {
                // Only digits are kept before the 30-character limit, so "+44 (0) 1234-567"
                // becomes "4401234567". char.IsDigit also accepts decimal digits from other
                // Unicode scripts.
                string tempTelephone = new string(add.Telephone.Where(char.IsDigit).ToArray());
                contact.TelephoneNumber = WrapTextWithCDATA(tempTelephone,30);
            }
            return contact;
        }

        /// <summary>
        /// Converts Address to( Delivery and Collect)
        /// </summary>
        private ContactAddress ConvertContactRequest(Address add)
        {
            ContactAddress ca = new ContactAddress();
            if (!string.IsNullOrWhiteSpace(add.CompanyName))
            {
                ca.Name = WrapTextWithCDATA(add.CompanyName,30);
            }
            if (!string.IsNullOrWhiteSpace(add.ContactName))
            {
                ca.ContactName = WrapTextWithCDATA(add.ContactName,30);
            }
            if (!string.IsNullOrWhiteSpace(add.Address1))
            {
                ca.AddressLine1 = WrapTextWithCDATA(add.Address1,30);
            }
            if (!string.IsNullOrWhiteSpace(add.Address2))
            {
                ca.AddressLine2 = WrapTextWithCDATA(add.Address2,30);
            }
            if (!string.IsNullOrWhiteSpace(add.Address3))
            {
                ca.AddressLine3 = WrapTextWithCDATA(add.Address3,30);
            }
            if (!string.IsNullOrWhiteSpace(add.City))
            {
                ca.Town = WrapTextWithCDATA(add.City,40);
            }
            if (!string.IsNullOrWhiteSpace(add.State))
            {
                ca.Province = WrapTextWithCDATA(add.State,30);
            }
            if (!String.IsNullOrWhiteSpace(add.PostalCode))
            {
                ca.Postalcode = WrapTextWithCDATA(add.PostalCode,9);
            }
            if (!string.IsNullOrWhiteSpace(add.Country))
            {
                ca.CountryCode= WrapTextWithCDATA(add.Country,2);
            }
            
            return ca;
        }

        /// <summary>
        /// Create an ExpressLabelResponse object
        /// </summary>
        public ExpressLabelResponse BuildExpressLabelLabel(Shipment shipment, List<string> packageIDsToPrint)
        {
            LogPerformance("Start BuildExpressLabelLabel");
            ExpressLabelResponse response = null;
            // Unlike BuildExpressLabelRequest, this returns null when the shipment is null or no
            // package IDs are given. Callers must handle null here, whereas the request builder
            // returns an object with Consignments unset.
            if (shipment != null && packageIDsToPrint != null && packageIDsToPrint.Count > 0)
            {
                response = new ExpressLabelResponse();
                response.Consignments = new List<PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response.Consignment>();
                PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response.Consignment c = BuildConsignment(shipment, packageIDsToPrint);
                response.Consignments.Add(c);
            }
            LogPerformance("End BuildExpressLabelLabel");
            return response;
        }

        /// <summary>
        /// Builds a Consignment object for the response object
        /// </summary>
        private PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response.Consignment BuildConsignment(Shipment shipment, List<string> packageIDsToPrint)
        {
            PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response.Consignment conNote = new PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response.Consignment();
            conNote.ConsignmentLabels = new List<PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response.ConsignmentLabel>();

            if (shipment.Packages != null && shipment.Packages.Count > 0)
            {
                // With multiple return copies, every piece label gets PieceNumber "1". The barcode
                // loop below therefore uses label positions and piece consignment numbers to tell
                // the copies apart.
                bool multipleCopies = false;
                if (shipment.Returns != null && shipment.Returns.Enabled && shipment.Returns.MultipleReturns && shipment.Returns.Copies > 1)
                {
                    multipleCopies = true;
                }
                conNote.PieceLabels = new List<PieceLabel>();
                //Pieces
                for (int i = 1; i <= shipment.Packages.Count; i++)
                {
                    if (packageIDsToPrint.Contains(shipment.Packages[i - 1].UniqueID))
                    {
                        bool isReturn = false;
                        string reference = string.Empty;
                        // On a return only Returns.Reference is taken, and a blank one leaves the
                        // reference empty without falling back to shipment.Reference.
                        // BuildPieceLabel then decides whether this reference or the package's own
                        // reference wins.
                        if (shipment.Returns != null && shipment.Returns.Enabled)
                        {
                            isReturn = true;
                            if (!String.IsNullOrWhiteSpace(shipment.Returns.Reference))
                            {
                                reference = shipment.Returns.Reference;
                            }
                        }
                        else if (!String.IsNullOrWhiteSpace(shipment.Reference))
                        {
                            reference = shipment.Reference;
                        }
                        int index = i;
                        if (multipleCopies)
                        {
                            index = 1;
                        }
                        PieceLabel p = BuildPieceLabel(shipment.Packages[i - 1], index, reference, isReturn);

                        conNote.PieceLabels.Add(p);
                    }
                }
                //Consignment Labels
                ConsignmentLabel cl = BuildConsignmentLabel(shipment);

                conNote.ConsignmentLabels.Add(cl);
                //UK Barcodes
                if (!string.IsNullOrWhiteSpace(cl.ConsignmentNumber) && conNote.PieceLabels != null && conNote.PieceLabels.Count > 0)
                {
                    for (int i = 0; i < conNote.PieceLabels.Count; i++)
                    {
                        PELVAVIOAccountType accountType = shipment.Sender.AccountType;
                        switch (accountType)
                        {
                            case PELVAVIOAccountType.UK_National:
                                // A UK_National sender without an account number on the
                                // consignment label gets no Barcode object at all, because the
                                // barcode value needs that number.
                                if (conNote.ConsignmentLabels[0].Account != null && !string.IsNullOrWhiteSpace(conNote.ConsignmentLabels[0].Account.AccountNumber))
                                {
                                    conNote.PieceLabels[i].Barcode = new Barcode();
                                    if (multipleCopies)
                                    {
                                        // All PieceNumbers are "1" with multiple copies, so the
                                        // label's position plus one is used instead. The first,
                                        // second and third copies get 001, 002 and 003, each with
                                        // its own piece consignment number.
                                        conNote.PieceLabels[i].Barcode.Value = BuildUKLabelBarcodeValue(cl, i + 1, conNote.PieceLabels[i].PieceConsignmentNumber);
                                    }
                                    else
                                    {
                                        // PieceNumber was written from an int in BuildPieceLabel,
                                        // so Convert.ToInt32 turns it back into the same value.
                                        conNote.PieceLabels[i].Barcode.Value = BuildUKLabelBarcodeValue(cl, Convert.ToInt32(conNote.PieceLabels[i].PieceNumber));
                                    }
                                }
                                break;
                            default:
                                // For account types other than UK_National the barcode is the
                                // plain consignment number, or the piece's own consignment number
                                // when multiple copies are printed.
                                conNote.PieceLabels[i].Barcode = new Barcode();
                                if (multipleCopies)
                                {
                                    conNote.PieceLabels[i].Barcode.Value = conNote.PieceLabels[i].PieceConsignmentNumber;
                                }
                                else
                                {
                                    conNote.PieceLabels[i].Barcode.Value = cl.ConsignmentNumber;
                                }
                                break;
                        }
                    }

                }
            }
            return conNote;
        }

        /// <summary>
        /// Build UK Barcode is needed
        /// </summary>
        /// <param name="cl"></param>
        /// <param name="pieceNumber"></param>
        /// <returns></returns>
        private string BuildUKLabelBarcodeValue(ConsignmentLabel cl, int pieceNumber, string pieceConsignmentNumber = "")
        {
            string val = string.Empty;
            // Convert.ToInt32 returns 0 for a null string, so depot codes that were never set come
            // out as "000". A non-numeric code throws FormatException.
            int originDepotNumberCode = Convert.ToInt32(cl.OriginDepotNumericCode);
            int destinationDepotNumerCode = Convert.ToInt32(cl.DestinationDepotNumericCode);
            val += "6";
            val += originDepotNumberCode.ToString("000");
            // PadLeft only adds zeros, so an account number longer than 10 characters is kept
            // whole and makes the value longer.
            val += cl.Account.AccountNumber.PadLeft(10, Convert.ToChar("0"));
            if (string.IsNullOrWhiteSpace(pieceConsignmentNumber))
            {
                // The number used must have at least 8 characters, because Substring throws
                // ArgumentOutOfRangeException when it is shorter.
                val += cl.ConsignmentNumber.Substring(0, 8);
            }
            else
            {
                val += pieceConsignmentNumber.Substring(0, 8);
            }
            val += pieceNumber.ToString("000");
            val += destinationDepotNumerCode.ToString("000");
            return val;
        }

        /// <summary>
        /// Builds the consignment label object to be returned in an express label request
        /// </summary>
        private ConsignmentLabel BuildConsignmentLabel(Shipment shipment)
        {
            ConsignmentLabel cl = new ConsignmentLabel();
            // This counts all packages, not only the printed ones. With multiple return copies it
            // is replaced by "1" below.
            cl.TotalNumberofPieces = shipment.Packages.Count.ToString();
            // The empty Address objects are used when no candidate qualifies, so ConvertContact
            // always gets a non-null address and simply produces an empty contact.
            Address senderAddress = new Address();
            Address receiverAddress = new Address();

            bool isReturn = false;
            if (shipment.Returns != null && shipment.Returns.Enabled)
            {
                isReturn = true;
            }          
            // On a return, Returns.Reference replaces the shipment reference even when it is
            // blank, and a blank result leaves CustomerReference unset.
            string reference = shipment.Reference;
            if (isReturn)
            {
                reference = shipment.Returns.Reference;
            }
            if (!String.IsNullOrWhiteSpace(reference))
            {
                cl.CustomerReference = reference;
            }
            bool multipleCopies = false;
            if (isReturn && shipment.Returns.MultipleReturns && shipment.Returns.Copies > 1)
            {
                multipleCopies = true;
            }
            if (multipleCopies)
            {
                cl.TotalNumberofPieces = "1";
            }
            // On a return the parcel travels back, so the outbound destination (Delivery, then
            // Receiver) becomes the sender. The returns receiver, or else the outbound Sender,
            // becomes the receiver.
            if (isReturn)//Addresses are back to front
            {
                if (shipment.Delivery != null && shipment.Delivery.Enabled && !String.IsNullOrWhiteSpace(shipment.Delivery.Country))
                {
                    senderAddress = shipment.Delivery;
                }
                else
                {
                    if (shipment.Receiver != null && shipment.Receiver.Enabled && !String.IsNullOrWhiteSpace(shipment.Receiver.Country))
                    {
                        senderAddress = shipment.Receiver;
                    }
                }
                if (shipment.Returns.Receiver != null && shipment.Returns.Receiver.Enabled && !String.IsNullOrWhiteSpace(shipment.Returns.Receiver.Country))
                {
                    receiverAddress = shipment.Returns.Receiver;
                }
                else
                {
                    if (shipment.Sender != null && shipment.Sender.Enabled && !string.IsNullOrWhiteSpace(shipment.Sender.Country))
                    {
                        receiverAddress = shipment.Sender;
                    }
                }
            }
            else
            {
                if (shipment.Pickup != null && shipment.Pickup.Enabled && !String.IsNullOrWhiteSpace(shipment.Pickup.Country))
                {
                    senderAddress = shipment.Pickup;
                }
                else
                {
                    if (shipment.Sender != null && shipment.Sender.Enabled && !String.IsNullOrWhiteSpace(shipment.Sender.Country))
                    {
                        senderAddress = shipment.Sender;
                    }
                }
                if (shipment.Delivery != null && shipment.Delivery.Enabled && !String.IsNullOrWhiteSpace(shipment.Delivery.Country))
                {
                    receiverAddress = shipment.Delivery;
                }
                else
                {
                    if (shipment.Receiver != null && shipment.Receiver.Enabled && !String.IsNullOrWhiteSpace(shipment.Receiver.Country))
                    {
                        receiverAddress = shipment.Receiver;
                    }
                }
            }            

            //Check for ralrinia
            bool isRalriNia = false;
            // The RalriNia flag widens the company name to 40 characters on both contacts and adds
            // the Ralrinia block at the end.
            if (shipment.GroupShipment != null && shipment.GroupShipment.RalriNia != null && shipment.GroupShipment.RalriNia.Enabled)
            {
                isRalriNia = true;
            }
            cl.Sender = ConvertContact(senderAddress, isRalriNia);

            cl.Delivery = ConvertContact(receiverAddress,isRalriNia);

            // Depot details are filled only for an enabled UK_National sender with routing info.
            // These are the fields BuildUKLabelBarcodeValue reads, along with the account set
            // below.
            if (shipment.Sender != null && shipment.Sender.Enabled && shipment.Sender.AccountType == PELVAVIOAccountType.UK_National)
            {
                if (shipment.RoutingInfo != null)
                {
                    cl.OriginDepot = new Depot();
                    cl.OriginDepot.DepotCode = shipment.RoutingInfo.OriginAlphaCode;
                    cl.OriginDepotNumericCode = shipment.RoutingInfo.OriginNumericCode.ToString();
                    cl.DestinationDepot = new DestinationDepot();
                    cl.DestinationDepot.DepotCode = shipment.RoutingInfo.DestinationAlphaCode;
                    cl.DestinationDepotNumericCode = shipment.RoutingInfo.DestinationNumericCode.ToString();
                }
            }
            // This choice decides whether any barcodes are built, because BuildConsignment skips
            // barcodes when the resulting number is blank.
            string consignmentNumber = shipment.ConsignmentNumber;
            if (isReturn)
            {
                consignmentNumber = shipment.Returns.ConsignmentNumber;
            }

            if (!string.IsNullOrWhiteSpace(consignmentNumber))
            {
                cl.ConsignmentNumber = consignmentNumber;
            }
            // Only the date part is written here as year-month-day, unlike the request's date and
            // time. MinValue and MaxValue again count as unset.
            if (shipment.ShipDate != null && !shipment.ShipDate.Equals(DateTime.MinValue) && !shipment.ShipDate.Equals(DateTime.MaxValue))
            {
                cl.CollectionDate = shipment.ShipDate.ToString("yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US"));
            }

            if (isReturn)
            {
                // Returns.PaymentType SENDER takes the account from shipment.Receiver, because the
                // receiver sends the return. Returns.SenderAccountNumber replaces that number when
                // present, without the 10-character limit. Any other value, NONE included, bills
                // shipment.Sender.
                if (shipment.Returns.PaymentType == PaymentTypes.SENDER)//Payment Type is back to front on returns
                {
                    cl.Account = ConvertAccount(shipment.Receiver);
                    //Use Actual Account number
                    if (!string.IsNullOrWhiteSpace(shipment.Returns.SenderAccountNumber))
                    {
                        cl.Account.AccountNumber = shipment.Returns.SenderAccountNumber;
                    }
                }
                else
                {
                    cl.Account = ConvertAccount(shipment.Sender);
                }
            }
            else
            {
                // Outside returns this matches the request builder: SENDER and RECIEVER pick the
                // account, and other types leave it unset.
                if (shipment.PaymentType != null && shipment.PaymentType.PaymentType != PaymentTypes.NONE)
                {
                    if (shipment.PaymentType.PaymentType == PaymentTypes.SENDER)
                    {
                        cl.Account = ConvertAccount(shipment.Sender);
                    }
                    else if (shipment.PaymentType.PaymentType == PaymentTypes.RECIEVER)
                    {
                        cl.Account = ConvertAccount(shipment.Receiver);
                    }
                }
            }
            PELVAVIOServiceType serviceType = shipment.Service;
            if (isReturn)
            {
                serviceType = shipment.Returns.Service;
            }
            if (serviceType!=null && !String.IsNullOrWhiteSpace(serviceType.ProductCode))
            {
                cl.Product = new ElementWithAttribute();
                cl.Product.ID = serviceType.ProductName;
                cl.Product.Value = serviceType.Description;
            }
            SpecialServices specials = shipment.SpecialServices;
            if (isReturn)
            {
                specials = shipment.Returns.SpecialServices;
            }
            // Unlike BuildOptions, each code is used whole as both ID and Value, with no length
            // limit and no blank check. It is filtered only by DetermineIfOptionShouldBePrinted.
            if (specials != null && specials.AppliedSpecialServiceCodes != null && specials.AppliedSpecialServiceCodes.Count > 0)
            {
                cl.Options = new List<ElementWithAttribute>();
                foreach (string code in specials.AppliedSpecialServiceCodes)
                {
                    if (DetermineIfOptionShouldBePrinted(code))
                    {
                        ElementWithAttribute opt = new ElementWithAttribute();
                        opt.ID = code;
                        opt.Value = code;
                        cl.Options.Add(opt);
                    }
                }
            }
            string deliveryInstructions = shipment.DeliveryInstructions;
            if (isReturn)
            {
                deliveryInstructions = shipment.Returns.DeliveryInstructions;
            }
            if (!string.IsNullOrWhiteSpace(deliveryInstructions))
            {
                cl.SpecialInstructions = deliveryInstructions;
            }
            // BuildRalrinia gets the sender and receiver chosen above, so on a return its contacts
            // are reversed as well. Its reference, service and payment terms still come from the
            // outbound shipment.
            if (isRalriNia)
            {
                cl.Ralrinia = BuildRalrinia(shipment, senderAddress, receiverAddress);
            }
            return cl;
        }

        /// <summary>
        /// Converts an account
        /// </summary>
        private Account ConvertAccount(Address add)
        {
            Account tempAccount = new Account();
            if (!string.IsNullOrWhiteSpace(add.AccountNumber))
            {
                tempAccount.AccountNumber = ShortenString(add.AccountNumber, 10);
            }
            if (!String.IsNullOrWhiteSpace(add.Country))
            {
                tempAccount.AccountCountryCode = ShortenString(add.Country, 2);
            }
            return tempAccount;
        }

        /// <summary>
        /// Converts Address to Contact
        /// </summary>
        private ContactAddress ConvertContact(Address add, bool isRalrinia = false)
        {
            ContactAddress tempContact = new ContactAddress();
            if (!string.IsNullOrWhiteSpace(add.CompanyName))
            {
                if (isRalrinia)
                {
                    tempContact.Name = ShortenString(add.CompanyName, 40);
                }
                else
                {
                    tempContact.Name = ShortenString(add.CompanyName, 30);
                }
            }
            if (!string.IsNullOrWhiteSpace(add.ContactName))
            {
                tempContact.ContactName = ShortenString(add.ContactName, 30);
            }
            if (!string.IsNullOrWhiteSpace(add.Address1))
            {
                tempContact.AddressLine1 = ShortenString(add.Address1, 30);
            }
            if (!string.IsNullOrWhiteSpace(add.Address2))
            {
                tempContact.AddressLine2 = ShortenString(add.Address2, 30);
            }
            if (!string.IsNullOrWhiteSpace(add.Address3))
            {
                tempContact.AddressLine3 = ShortenString(add.Address3, 30);
            }
            if (!string.IsNullOrWhiteSpace(add.City))
            {
                tempContact.Town = ShortenString(add.City, 40);
            }
            if (!string.IsNullOrWhiteSpace(add.State))
            {
                tempContact.Province = ShortenString(add.State, 30);
            }
            if (!String.IsNullOrWhiteSpace(add.PostalCode))
            {
                tempContact.Postalcode = ShortenString(add.PostalCode, 9);
            }
            if (!string.IsNullOrWhiteSpace(add.Country))
            {
                tempContact.CountryCode = ShortenString(add.Country, 2);
            }
            return tempContact;
        }

        /// <summary>
        /// Convert Piece Label from Package
        /// </summary>
        /// <param name="p"></param>
        /// <param name="i"></param>
        /// <returns></returns>
        private PieceLabel BuildPieceLabel(Package p, int i, string reference = "", bool isReturn = false)
        {
            PieceLabel tempLabel = new PieceLabel();
            tempLabel.PieceNumber = i.ToString();
            // On a return the consignment-level reference wins over the package reference.
            // Otherwise the package reference wins, and either is limited to 24 characters.
            if (isReturn)
            {
                if (!string.IsNullOrWhiteSpace(reference))
                {
                    tempLabel.PieceReference = ShortenString(reference, 24);
                }
                else if (!string.IsNullOrWhiteSpace(p.Reference))
                {
                    tempLabel.PieceReference = ShortenString(p.Reference, 24);
                }
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(p.Reference))
                {
                    tempLabel.PieceReference = ShortenString(p.Reference, 24);
                }
                else if (!string.IsNullOrWhiteSpace(reference))
                {
                    tempLabel.PieceReference = ShortenString(reference, 24);
                }
            }
            if (!string.IsNullOrWhiteSpace(p.ConsignmentNumber))
            {
                tempLabel.PieceConsignmentNumber = p.ConsignmentNumber;
            }

            // A weight of 30.5 gives Code "30.5", Value "30.5kg" and RenderInstructions
            // "highlighted". Both strings use the current culture, and any weight up to 25 keeps
            // "yes". Zero or negative weights leave WeightDisplay unset.
            if (p.Weight > 0)
            {
                var convWeight = Convert.ToDouble(p.Weight);
                tempLabel.WeightDisplay = new LabelRenderSettings() { Code = convWeight.ToString(), RenderInstructions = "yes", Value = p.Weight.ToString() + "kg" };
                //Highlight weight
                if (convWeight > 25)
                {
                    tempLabel.WeightDisplay.RenderInstructions = "highlighted";
                }
            }
            return tempLabel;
        }

        /// <summary>
        /// Gets the config item Value for use in the senders pdf417 barcodes
        /// </summary>
        private string GetConfigurationItemValue(string v)
        {
            var value = string.Empty;
            var configurationItems = _Container.ResolveAll<ITNTConfigurationItem>();
            if (configurationItems != null && configurationItems.Count() > 0)
            {
                var CI = configurationItems.FirstOrDefault(x => x.Name == v);
                value = _Configuration.GetValue(CI.Key).ToString();
            }
            return value;
        }

        /// <summary>
        /// Build Ralrinia Object
        /// </summary>
        /// <param name="shipment"></param>
        /// <param name="sender"></param>
        /// <param name="recipient"></param>
        /// <returns></returns>
        private Ralrinia BuildRalrinia(Shipment shipment, Address sender, Address recipient)
        {
            Ralrinia meds = new Ralrinia();
            if (shipment != null)
            {
                if (!String.IsNullOrWhiteSpace(shipment.Reference))
                {
                    meds.CustomerReference = shipment.Reference;
                }
                meds.SenderContact = ConvertRalriniaContact(sender);
                meds.DeliveryContact = ConvertRalriniaContact(recipient);

                // Product fields are set only when name, code and division are all present. With
                // any one missing, all three are left unset.
                if (shipment.Service != null && !String.IsNullOrWhiteSpace(shipment.Service.ProductName) && !string.IsNullOrEmpty(shipment.Service.ProductCode) && !string.IsNullOrEmpty(shipment.Service.Division))
                {
                    meds.ProductID = shipment.Service.ProductName;
                    meds.ProductCode = shipment.Service.ProductCode;
                    meds.Division = shipment.Service.Division;
                }
                if (shipment.TotalVolume != null && shipment.TotalVolume > 0)
                {
                    // The format pads to four integer digits and three decimals, so 12.5 becomes
                    // "0012.500" in the current culture.
                    meds.TotalVolume = shipment.TotalVolume.Value.ToString("0000.000");
                }
                // CustomsValue is always written, even when zero. shipment.Currency is
                // dereferenced below without a null check.
                meds.CustomsValue = shipment.TotalCustomsValue.ToString();
                if (shipment.TotalWeight != null && shipment.TotalWeight > 0)
                {
                    meds.TotalWeight = shipment.TotalWeight.ToString();
                }
                if (!String.IsNullOrWhiteSpace(shipment.Currency.CurrencyAbbrev))
                {
                    meds.Currency = shipment.Currency.CurrencyAbbrev;
                }
                if (!String.IsNullOrWhiteSpace(shipment.DeliveryInstructions))
                {
                    ConvertRalriniaDeliveryInstructions(ref meds, shipment.DeliveryInstructions);
                }
                if (shipment.PaymentType != null && shipment.PaymentType.PaymentType != PaymentTypes.NONE)
                {
                    // The text is the payment type's description, then " Pays A/C ", then the
                    // payer's account number taken straight from Receiver or Sender. Any type
                    // other than RECIEVER uses the Sender's number.
                    meds.InvoiceTerms = shipment.PaymentType.PaymentType.GetDescription() + " Pays A/C ";
                    if (shipment.PaymentType.PaymentType == PaymentTypes.RECIEVER)
                    {
                        meds.InvoiceTerms += shipment.Receiver.AccountNumber;
                    }
                    else
                    {
                        meds.InvoiceTerms += shipment.Sender.AccountNumber;
                    }
                }
                // Insurance is set to "Y" or "N" only when AppliedSpecialServices exists;
                // otherwise both it and SaturdayDelivery stay unset. SaturdayDelivery is only ever
                // "X" or unset.
                if (shipment.SpecialServices != null && shipment.SpecialServices.AppliedSpecialServices != null)
                {
                    if (shipment.SpecialServices.Insurance != null && shipment.SpecialServices.Insurance.Enabled && shipment.SpecialServices.Insurance.Amount > 0)
                    {
                        meds.Insurance = "Y";
                    }
                    else
                    {
                        meds.Insurance = "N";
                    }
                    if (shipment.SpecialServices.SaturdayDelivery != null && shipment.SpecialServices.SaturdayDelivery.Enabled)
                    {
                        meds.SaturdayDelivery = "X";
                    }
                }
                // Two article lines at most: the first article of package one and the first
                // article of package two. GoodDescription is used only when package one has no
                // articles, not when its first article's description is blank.
                if (shipment.Packages != null && shipment.Packages.Count > 0 && shipment.Packages[0].Articles != null && shipment.Packages[0].Articles.Count > 0)
                {
                    if (!string.IsNullOrWhiteSpace(shipment.Packages[0].Articles[0].Description))
                    {
                        meds.ArticleLine1 = shipment.Packages[0].Articles[0].Description;
                    }
                    if (shipment.Packages.Count > 1 && shipment.Packages[1].Articles != null && shipment.Packages[1].Articles.Count > 0)
                    {
                        if (!string.IsNullOrWhiteSpace(shipment.Packages[1].Articles[0].Description))
                        {
                            meds.ArticleLine2 = shipment.Packages[1].Articles[0].Description;
                        }
                    }
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(shipment.GoodDescription))
                    {
                        meds.ArticleLine1 = shipment.GoodDescription;
                    }
                }

                // The configured "PDF417 Format" value goes only to the non-UK builder, and both
                // builders get "I6" as the default format. The UK builder gets the recipient but
                // not the sender.
                var defaultFormat = "I6";
                var format = String.Empty;
                format = GetConfigurationItemValue("PDF417 Format");                
                if (shipment.Sender.AccountType == PELVAVIOAccountType.UK_National)//UK Barcodes
                {
                    meds.Barcode = BuildPDF417UKBarcodeString(shipment, defaultFormat, recipient);
                }
                else
                {
                    meds.Barcode = BuildPDF417BarcodeString(shipment, defaultFormat, sender, recipient, format);
                }
            }
            return meds;
        }

        /// <summary>
        /// Splits a delivery instructions up into a max of 5 different segments
        /// </summary>
        /// <param name="m"></param>
        /// <param name="deliveryInstructions"></param>
        private void ConvertRalriniaDeliveryInstructions(ref Ralrinia m, string deliveryInstructions)
        {
            if (!string.IsNullOrWhiteSpace(deliveryInstructions))
            {
                List<string> lines = SplitText(deliveryInstructions, 41);
                if (lines != null && lines.Count > 0)
                {
                    if (!String.IsNullOrEmpty(lines[0]))
                    {
                        m.InstructionsLine1 = lines[0];
                    }
                    if (lines.Count > 1 && !String.IsNullOrEmpty(lines[1]))
                    {
                        m.InstructionsLine2 = lines[1];
                    }
                    if (lines.Count > 2 && !String.IsNullOrEmpty(lines[2]))
                    {
                        m.InstructionsLine3 = lines[2];
                    }
                    if (lines.Count > 3 && !String.IsNullOrEmpty(lines[3]))
                    {
                        m.InstructionsLine4 = lines[3];
                    }
                    if (lines.Count > 4 && !String.IsNullOrEmpty(lines[4]))
                    {
                        m.InstructionsLine5 = lines[4];
                    }
                }
            }
        }

        /// <summary>
        /// Convert an address into a Ralrinia contact object
        /// </summary>
        private RalriniaContact ConvertRalriniaContact(Address add)
        {
            RalriniaContact contact = new RalriniaContact();
            if (add != null)
            {
                if (!String.IsNullOrWhiteSpace(add.ContactName))
                {
                    contact.Name = add.ContactName;
                }
                if (!String.IsNullOrWhiteSpace(add.Telephone))
                {
                    contact.PhoneNumber = add.Telephone;
                }
                if (!String.IsNullOrWhiteSpace(add.TaxID))
                {
                    contact.TaxID = add.TaxID;
                }
            }
            return contact;
        }
    }
}
