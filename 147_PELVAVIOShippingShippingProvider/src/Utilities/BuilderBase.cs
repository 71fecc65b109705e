/*
 * Builds the text carried by shipping-label barcodes from a Shipment: a pipe-delimited PDF417
 * string behind a four-digit length prefix, and a fixed-width variant for UK labels.
 * BuildPDF417BarcodeString appends fields in a fixed order through the private BuildPDF417*
 * helpers. Each helper emits the same number of '|'-prefixed fields whether or not data is
 * present, so later field positions stay put. For an enabled return it takes sender, receiver,
 * service, options and values from the return data instead, and DetermineSender and
 * DetermineReceiver write account and tax numbers onto the shipment's own Address objects along
 * the way. BuildPDF417UKBarcodeString instead pads or cuts each value to a set width with
 * FillString, adding a mod-11 check digit to 8-character consignment numbers.
 */
using PriraVik.BusinessObjects.PELVAVIO;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;

namespace PELVAVIO.Shipping.ShippingProvider.Utilities
{
    /// <summary>
    /// Has no fields; each member works only from its arguments, so nothing carries over between
    /// builds.
    /// </summary>
    public class BuilderBase
    {


        /// <summary>
        /// Shortening runs first, so a maxLength of 0 keeps the whole text, and null or blank input
        /// yields the empty section "&lt;![CDATA[]]&gt;".
        /// </summary>
        internal string WrapTextWithCDATA(string input, int maxLength = 0)
        {
            input = ShortenString(input, maxLength);
            return "<![CDATA[" + input + "]]>";
        }
        /// <summary>
        /// Null, empty or whitespace-only input always comes back as string.Empty; otherwise a
        /// positive maxLength keeps only the first maxLength characters, e.g. "Electronics" with 4
        /// gives "Elec", while 0 or less returns the value unchanged.
        /// </summary>
        internal string ShortenString(string value, int maxLength = 0)
        {
            var returnVal = string.Empty;
            if (!string.IsNullOrWhiteSpace(value))
            {
                if (maxLength > 0 && value.Length > maxLength)
                {
                    returnVal = value.Substring(0, maxLength);
                }
                else
                {
                    returnVal = value;
                }
            }
            return returnVal;
        }
        internal bool DetermineIfOptionShouldBePrinted(string option)
        {
            var returnVal = false;

            List<string> UnsupportedOptions = new List<string>() { "EL", "RT" };
            // List.Find returns null when nothing matches, which makes the result true; so false
            // comes back only for an exact, case-sensitive match to one of the two listed codes,
            // and a null option gives true.
            var option2 = UnsupportedOptions.Find(x => x == option);
            if (option2 == null || option2.Count() <= 0) { returnVal = true; }

            return returnVal;
        }

        /// <summary>
        /// Splits on spaces into lines of about maxlength characters, dropping empty words; null
        /// text or a maxlength of 0 or less gives an empty list, and any exception during grouping
        /// also leaves the list empty.
        /// </summary>
        internal List<string> SplitText(string text, int maxlength)
        {
            List<string> returnVal = new List<string>();
            int charCount = 0;
            try
            {
                if (text != null && maxlength > 0)
                {
                    // charCount keeps a running total of word length plus one space, evaluated
                    // once per word in order when ToList runs, and the total divided by maxlength
                    // becomes the group key. For "aa bb cc" with maxlength 6: "aa" makes 3 (key
                    // 0), "bb" makes 6 (key 1), "cc" makes 9 (key 1), giving "aa" and "bb cc".
                    returnVal = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                        .GroupBy(w => (charCount += w.Length + 1) / maxlength)
                        .Select(g => string.Join(" ", g))
                        .ToList();
                }
            }
            catch (Exception)
            {

            }
            // A single line still longer than maxlength means one long word or a short limit, so
            // the original text, spaces included, is cut into fixed slices instead. For example
            // "abcdefghij" with maxlength 4 gives (10+3)/4 = 3 slices: "abcd", "efgh", "ij".
            if (returnVal.Count == 1 && returnVal[0].Length > maxlength)
            {
                returnVal = Enumerable.Range(0, (text.Length + maxlength - 1) / maxlength)
                   .Select(k => text.Substring(k * maxlength, Math.Min(maxlength, text.Length - k * maxlength)))
                   .ToList();
            }
            return returnVal;
        }

        /// <summary>
        /// Copies str one character per pass until size is reached, so longer input is cut to its
        /// first size characters. Once str runs out, fill is prepended when left is true
        /// (right-aligning the text) or appended otherwise. For example "AB", size 5, left, " "
        /// gives "   AB". The result has exactly size characters when fill is one character, as in
        /// every call here.
        /// </summary>
        internal string FillString(string str, int size, bool left, string fill)
        {
            var retStr = "";
            var i = 0;
            while (retStr.Length < size)
            {
                if (i < str.Length)
                {
                    retStr += str.Substring(i, 1);
                }
                else
                {
                    if (left)
                    {
                        retStr = fill + retStr;
                    }
                    else
                    {
                        retStr = retStr + fill;
                    }
                }
                i++;
            }

            return retStr;
        }

        /// <summary>
        /// Returns the party shown as sender, or null when no candidate is enabled with a country.
        /// For a return this is Delivery, then Receiver. Otherwise it is Pickup, then Sender. With
        /// isReturn set, shipment.Returns must not be null.
        /// </summary>
        internal Address DetermineSender(Shipment shipment, bool isReturn)
        {
            Address returnAddress = null;
            if (isReturn)
            {
                var accountNumber = shipment.Returns.SenderAccountNumber;
                // The return sender account prefers Returns.SenderAccountNumber and falls back to
                // the receiver's own account number.
                if (string.IsNullOrWhiteSpace(accountNumber))
                {
                    if (shipment.Receiver != null && !string.IsNullOrWhiteSpace(shipment.Receiver.AccountNumber))
                    {
                        accountNumber = shipment.Receiver.AccountNumber;
                    }
                }
                if (shipment.Delivery != null && shipment.Delivery.Enabled && !string.IsNullOrWhiteSpace(shipment.Delivery.Country))
                {
                    // This is the shipment's own Delivery object, not a copy, so the account and
                    // tax numbers set below stay on the shipment after the call.
                    returnAddress = shipment.Delivery;
                    if (!string.IsNullOrWhiteSpace(accountNumber))
                    {
                        returnAddress.AccountNumber = accountNumber;
                    }
                    if (shipment.Receiver != null && !string.IsNullOrWhiteSpace(shipment.Receiver.TaxID))
                    {
                        returnAddress.TaxID = shipment.Receiver.TaxID;
                    }
                }
                else if (shipment.Receiver != null && shipment.Receiver.Enabled && !string.IsNullOrWhiteSpace(shipment.Receiver.Country))
                {
                    // The receiver's TaxID is already on this object, so only the account number
                    // is written onto it.
                    returnAddress = shipment.Receiver;
                    if (!string.IsNullOrWhiteSpace(accountNumber))
                    {
                        returnAddress.AccountNumber = accountNumber;
                    }
                }
            }
            else
            {
                if (shipment.Pickup != null && shipment.Pickup.Enabled && !string.IsNullOrWhiteSpace(shipment.Pickup.Country))
                {
                    returnAddress = shipment.Pickup;
                }
                else if (shipment.Sender != null && shipment.Sender.Enabled && !string.IsNullOrWhiteSpace(shipment.Sender.Country))
                {
                    returnAddress = shipment.Sender;
                }
            }
            return returnAddress;
        }

        internal Address DetermineReceiver(Shipment shipment, bool isReturn)
        {
            Address returnAddress = null;
            if (isReturn)
            {
                // For a return the goods travel back to the return receiver, which takes the
                // original sender's account and tax numbers. This writes onto
                // shipment.Returns.Receiver itself, and fields that are blank on the sender are
                // left as they were.
                if (shipment.Returns.Receiver != null && shipment.Returns.Receiver.Enabled && !string.IsNullOrWhiteSpace(shipment.Returns.Receiver.Country))
                {
                    returnAddress = shipment.Returns.Receiver;
                    if (shipment.Sender != null)
                    {
                        if (!string.IsNullOrWhiteSpace(shipment.Sender.AccountNumber))
                        {
                            returnAddress.AccountNumber = shipment.Sender.AccountNumber;
                        }
                        if (!string.IsNullOrWhiteSpace(shipment.Sender.TaxID))
                        {
                            returnAddress.TaxID = shipment.Sender.TaxID;
                        }
                    }
                }
                else if (shipment.Sender != null && shipment.Sender.Enabled && !string.IsNullOrWhiteSpace(shipment.Sender.Country))
                {
                    returnAddress = shipment.Sender;
                }
            }
            else
            {
                // For outbound shipments a delivery address, when enabled with a country, takes
                // priority over the receiver.
                if (shipment.Delivery != null && shipment.Delivery.Enabled && !string.IsNullOrWhiteSpace(shipment.Delivery.Country))
                {
                    returnAddress = shipment.Delivery;
                }
                else if (shipment.Receiver != null && shipment.Receiver.Enabled && !string.IsNullOrWhiteSpace(shipment.Receiver.Country))
                {
                    returnAddress = shipment.Receiver;
                }
            }
            return returnAddress;
        }

        /// <summary>
        /// Appends every field after the "~~~" header with a leading '|', so the field count is
        /// fixed and blanks are written as a single space. The result is prefixed with an optional
        /// format header and a four-digit total length. pdf417Format chooses the header and whether
        /// fields 105-109 are included. collection and delivery are used only for outbound
        /// shipments.
        /// </summary>
        internal string BuildPDF417BarcodeString(Shipment shipment, string source, Address collection, Address delivery, string pdf417Format = "")
        {

            // An enabled Returns block turns the whole barcode into a return label: the parties
            // are swapped, weight and volume are zeroed, and service, options, values and
            // references come from Returns.
            bool isReturn = false;
            if (shipment.Returns != null && shipment.Returns.Enabled)
            {
                isReturn = true;
            }

            // PDF 417 Format to PRJ, tested with USA NATIONAL QUALITY TESTER V3.2 application
            // Fields are separated by | (vertical bar, decimal 124).
            // Set separators to null for blank fields.
            // Begin assembling the barcode data from this point.
            var shipmentBarcode = new StringBuilder();
            // PELVAVIO requires 1st 3 bytes (aka, the header) to be ~ for new barcodes, and [ for legacy barcodes.
            shipmentBarcode.Append("~~~");

            // 1st Field: Consignment Number

            // Shipping module Journey 107613 add START Field: Consignment Number
            if (!string.IsNullOrWhiteSpace(shipment.ConsignmentNumber))
                shipmentBarcode.Append("|" + shipment.ConsignmentNumber); 
            else
                shipmentBarcode.Append("| "); //This field is not optional on the barcode.
            // Shipping module Journey 107613 add END Field: Consignment Number

            // 2nd Field: Country Code (2 bytes)
            // This is the destination country code
            shipmentBarcode.Append("|" + source);

            // For outbound shipments the sender is taken directly from shipment.Sender, without
            // the Pickup preference that DetermineSender would apply.
            Address snd = shipment.Sender;
            if (isReturn)
            {
                snd = DetermineSender(shipment, isReturn);
            }

            // 3rd through 7th Field group: Building the sender information: Account#, Company
            // Name, Address 1, Address 2, City, Postal Code, State.
            shipmentBarcode.Append(BuildPDF417Address(snd, true));

            // Receiver Information
            // Receiver Company Name
            // Receiver Address Line 1
            // Receiver Address Line 2
            // City
            // Postal Code
            // State Code
            // Country Code which is the receiver's.
            // Contact Name
            // Receiver Telephone
            Address rec = shipment.Receiver;
            if (isReturn)
            {
                rec = DetermineReceiver(shipment, isReturn);
            }
            // The receiver block has one field fewer than the sender block because it carries no
            // account number.
            shipmentBarcode.Append(BuildPDF417Address(rec, false));

            // 28th Field: Goods Description
            // Max Length 20 characters.
            var goodDesc = ShortenString(shipment.GoodDescription, 20);
            shipmentBarcode.Append("|" + (!string.IsNullOrWhiteSpace(goodDesc) ? goodDesc : " "));

            // 29th Field: Sender Tax ID
            string senderTaxId = " ";
            if (snd != null)
            {
                if (!string.IsNullOrWhiteSpace(snd.TaxID))
                {
                    senderTaxId = snd.TaxID;
                }
            }
            shipmentBarcode.Append("|" + (!string.IsNullOrWhiteSpace(senderTaxId) ? senderTaxId : " "));

            // 30th Field: Piece Count.
            // Get the package count so that can be placed in the barcode.
            string packageCount = string.Empty;
            if (shipment.Packages != null)
            {
                packageCount = shipment.Packages.Count().ToString();
            }
            // A non-null package list always gives a count, so an empty list writes "0" here; only
            // a null list writes a blank.
            shipmentBarcode.Append("|" + (!string.IsNullOrWhiteSpace(packageCount) ? packageCount : " "));

            // 31st Field: Weight
            // 32nd Field: Volume
            var totalWeight = shipment.TotalWeight;
            // Return labels carry 0 for weight and volume, written as "|0" through the
            // invariant-culture decimal formatter.
            if (isReturn)
            {
                totalWeight = 0M;
            }
            shipmentBarcode.Append(BuildPDF417DecimalValue(totalWeight));
            var totalVolume = shipment.TotalVolume;
            if (isReturn)
            {
                totalVolume = 0M;
            }
            shipmentBarcode.Append(BuildPDF417DecimalValue(totalVolume));

            // 33rd Field: Service product code used to determine if Inter or Dom Shipping.
            string productCode = string.Empty;
            if (isReturn)
            {
                if (shipment.Returns.Service != null)
                {
                    productCode = shipment.Returns.Service.ProductCode;
                }
            }
            else
            {
                if (shipment.Service != null)
                {
                    productCode = shipment.Service.ProductCode;
                }
            }
            shipmentBarcode.Append("|" + (!string.IsNullOrWhiteSpace(productCode) ? productCode : " "));

            // The option slots come from the return's special services on a return, but the COD
            // fields further down always read the outbound shipment.SpecialServices.
            SpecialServices specialServices = shipment.SpecialServices;
            if (isReturn)
            {
                specialServices = shipment.Returns.SpecialServices;
            }
            shipmentBarcode.Append(BuildPDF417Options(specialServices, shipment.Currency));

            // 41st Field:  Y or N - hazardous goods flag
            string hazFlag = "N";
            if (shipment.IsHaz)
            {
                hazFlag = "Y";
            }
            shipmentBarcode.Append("|" + hazFlag);

            // Collection and delivery addresses, blank for returns.
            // Each has: Company, Address1, Address2, City, Postal Code, State,
            // Country Code, Contact Name and Telephone.
            if (isReturn)
            {
                // Two blank nine-field blocks keep the positions of the fields that follow the
                // same on return labels.
                shipmentBarcode.Append(BuildPDF417Address(null, false));
                shipmentBarcode.Append(BuildPDF417Address(null, false));
            }
            else
            {
                shipmentBarcode.Append(BuildPDF417Address(collection, false));
                shipmentBarcode.Append(BuildPDF417Address(delivery, false));
            }

            // 87th Field: Intended Recipient's Tax Id.
            if (rec != null)
            {
                shipmentBarcode.Append("|" + (!string.IsNullOrWhiteSpace(rec.TaxID) ? rec.TaxID : " "));
            }
            else
            {
                shipmentBarcode.Append("| ");
            }

            // 88th Field: Declared Customs Value
            // Invoice Value.
            var invoiceValue = string.Empty;
            if (isReturn)
            {
                if (shipment.Returns.InvoiceValue != null)
                {
                    var amount = shipment.Returns.InvoiceValue.Amount;
                    // Fixed two decimals with the invariant culture, e.g. 1234.5 gives "1234.50";
                    // with no invoice value the field falls back to "0.00".
                    invoiceValue = amount.ToString("0.00", CultureInfo.InvariantCulture);
                }
            }
            else
            {
                if (shipment.InvoiceValue != null)
                {
                    var amount = shipment.InvoiceValue.Amount;
                    invoiceValue = amount.ToString("0.00", CultureInfo.InvariantCulture);
                }
            }
            shipmentBarcode.Append("|" + (!string.IsNullOrWhiteSpace(invoiceValue) ? invoiceValue : "0.00"));

            // 89th Field: Delivery Instructions
            // Max length is 60 characters.
            var delInstructions = ShortenString(shipment.DeliveryInstructions, 60);
            if (isReturn)
            {
                delInstructions = ShortenString(shipment.Returns.DeliveryInstructions, 60);
            }
            shipmentBarcode.Append("|" + (!string.IsNullOrWhiteSpace(delInstructions) ? delInstructions : " "));

            // 90th Field: Customer Reference
            // Max length for this is 24.
            var custRef = ShortenString(shipment.Reference, 24);
            if (isReturn)
            {
                custRef = ShortenString(shipment.Returns.Reference, 24);
            }
            shipmentBarcode.Append("|" + (!string.IsNullOrWhiteSpace(custRef) ? custRef : " "));

            // 91st Field: Shipment Payment terms
            PaymentTypes payType = shipment.PaymentType.PaymentType;
            if (isReturn)
            {
                payType = shipment.Returns.PaymentType;
            }
            string tmPayType = string.Empty;
            // NONE is written as a blank; any other payment type is converted to its barcode code
            // by the shared conversion helper.
            if (payType != PaymentTypes.NONE)
            {
                tmPayType = ReflectionCopy.GetPELVAVIOConversion(payType);
            }
            shipmentBarcode.Append("|" + (!string.IsNullOrWhiteSpace(tmPayType) ? tmPayType : " "));

            // 92nd Field: Payment Account Number, 'NK' if not known
            string accountNumber = "NK";
            if (isReturn)
            {
                // On returns the receiver's account is used only when the receiver pays; outbound
                // labels use the receiver's account whatever the payment type, and "NK" stays when
                // no account exists.
                if (payType == PaymentTypes.RECIEVER && shipment.Returns.Receiver != null && !string.IsNullOrWhiteSpace(shipment.Returns.Receiver.AccountNumber))
                {
                    accountNumber = shipment.Returns.Receiver.AccountNumber;
                }
            }
            else
            {
                if (shipment.Receiver != null && !string.IsNullOrWhiteSpace(shipment.Receiver.AccountNumber))
                {
                    accountNumber = shipment.Receiver.AccountNumber;
                }
            }
            shipmentBarcode.Append("|" + (!string.IsNullOrWhiteSpace(accountNumber) ? accountNumber : "NK"));

            // 93rd Field: Pick-up Date. Only needed for UK Shipments.
            var pickDate = string.Empty;
            if (!isReturn)
            {
                // The custom format has no culture argument, so the '/' separator follows the
                // current thread culture's date separator. Return labels leave the date blank.
                pickDate = shipment.ShipDate.ToString("dd/MM/yyyy");
            }
            shipmentBarcode.Append("|" + (!string.IsNullOrWhiteSpace(pickDate) ? pickDate : " "));

            // 94th Field: Pick-up Consolidation Time. Only needed for UK Shipments.
            shipmentBarcode.Append("|00:00");

            // 95th n 96th Fields: Anizyation Division Code & Business Unit Type
            // Division and business unit are required if available
            string business = "G";
            // The division defaults to "G" only when there is no service; a service with a blank
            // division ends up writing a single space.
            if (isReturn)
            {
                if (shipment.Returns.Service != null)
                {
                    business = shipment.Returns.Service.Division;
                }
            }
            else if (shipment.Service != null)
            {
                business = shipment.Service.Division;
            }
            shipmentBarcode.Append("|" + (!string.IsNullOrWhiteSpace(business) ? business : " "));
            // Fixed value written into the business unit field, which follows the division.
            shipmentBarcode.Append("|0");

            // 97th Field: Delivery Email. Only needed for UK Shipments.
            shipmentBarcode.Append("|0");

            // 98th Field: Export Reason Code. Only needed for UK Shipments.
            shipmentBarcode.Append("|N");

            // 98th Field: Send Export Notification True = 'Y'/False='N'. Only needed for UK Shipments.
            shipmentBarcode.Append("|N");

            // 99th, 100th, 101st fields for Hazard: Include the Hazardous Shipment Flag and the UN# if Hazardous.
            shipmentBarcode.Append(BuildPDF417Hazard(shipment));

            // 102nd through 104th is COD parameters.
            // Determine if this is a COD - Cash On Delivery Shipment
            if (shipment.SpecialServices != null && shipment.SpecialServices.COD != null && shipment.SpecialServices.COD.Enabled)
            {
                // 102nd Field: Option type for payment.
                shipmentBarcode.Append("|" + (!string.IsNullOrWhiteSpace(shipment.SpecialServices.COD.OptionTypeCode) ? shipment.SpecialServices.COD.OptionTypeCode : " "));
                // 103rd Field: Value being COD.
                shipmentBarcode.Append("|" + (!string.IsNullOrWhiteSpace((shipment.SpecialServices.COD.Value.Amount).ToString()) ? (shipment.SpecialServices.COD.Value.Amount).ToString() : "0.00"));
                // 104th Field: Currency of COD.
                shipmentBarcode.Append("|" + (!string.IsNullOrWhiteSpace(shipment.SpecialServices.COD.Value.Currency.CurrencyAbbrev) ? shipment.SpecialServices.COD.Value.Currency.CurrencyAbbrev : " "));
            }
            else
            {
                // Leave blank.
                shipmentBarcode.Append("| |0.00| ");
            }

            // Tags 105-123
            if (pdf417Format != PDF417FormatOptionType.PL05.ToString())
            {
                // 105th Field: Customs Controlled.
                string ccFlag = "N";
                // The Y/N flag is never blank, so the "N" fallback in the append below is never
                // reached.
                if (shipment.CustomsControlled)
                {
                    ccFlag = "Y";
                }
                shipmentBarcode.Append("|" + (!string.IsNullOrWhiteSpace(ccFlag) ? ccFlag : "N"));

                //// Start new fields in July 2014 Release ////
                // 106th Field: Reserved
                shipmentBarcode.Append("| ");
                // 107th Field: Partner Shipment ID
                shipmentBarcode.Append("| ");
                // 108th Field: Checksum Value
                shipmentBarcode.Append("| ");
                // 109th Field: Security Marking
                shipmentBarcode.Append("| ");
                //// End new fields for July 2014 Release ////
            }

            // Tags 124-139: Packages and Package References
            shipmentBarcode.Append(BuildPDF417Packages(shipment));
            // Tags 140-150: Add Package Reference numbers
            shipmentBarcode.Append(BuildPDF417PackageReferences(shipment));

            // Followed by a new line character.
            shipmentBarcode.Append(Environment.NewLine);

            // Assemble the PRJ format barcode data.
            string barData = shipmentBarcode.ToString();
            // Get the PRJ format header
            string prjFormatHeader = string.Empty;
            // Any pdf417Format other than the two matched values leaves the header empty, and the
            // length then counts only the data.
            if (pdf417Format == PDF417FormatOptionType.PL05.ToString())
            {
                prjFormatHeader = "PL05~~~~~~";
            }
            else if (pdf417Format == PDF417FormatOptionType.PL07.ToString())
            {
                prjFormatHeader = "PL07~~~~~~";
            }
            // The four added characters are the length digits themselves, so the count covers the
            // whole string. For example a 10-character header and 500 characters of data give 514,
            // written as "0514". Environment.NewLine is part of the data, so the total differs by
            // one between platforms with two-character and one-character line endings.
            int prjBarcodeDataLength = (prjFormatHeader.Length + barData.Length) + 4;
            // Barcode data length.
            string barDataLength = prjBarcodeDataLength.ToString("0000");
            // Assemble the barcode data in PRJ format.
            string prjBarData = prjFormatHeader + barDataLength + barData;

            // Send the data.
            return prjBarData;
        }
        /// <summary>
        /// Always writes three fields: Y, a blank, and only the first UN number when the shipment
        /// is hazardous and has at least one UN number applied. Otherwise it writes three blanks,
        /// which is also the case for a hazardous shipment with an empty UN list.
        /// </summary>
        private string BuildPDF417Hazard(Shipment shipment)
        {
            var returnString = new StringBuilder();
            if (shipment != null && shipment.IsHaz && shipment.AppliedHazUNNumbers != null && shipment.AppliedHazUNNumbers.Count > 0)
            {
                // 99th Field: If the shipment is hazardous then hazardous indicator is a Y
                var hazType = "N";
                if (shipment.IsHaz)
                {
                    hazType = "Y";
                }
                returnString.Append("|" + hazType);
                // 100th Field: Hazard Code. Currently not used.
                returnString.Append("| ");
                // 101st Field: UN Numbers for hazardous items.
                returnString.Append("|" + (!string.IsNullOrWhiteSpace(shipment.AppliedHazUNNumbers[0]) ? shipment.AppliedHazUNNumbers[0] : " "));
            }
            else
            {
                // Hazard not enabled, so leave this blank.
                returnString.Append("| ");
                // Three separate blanks keep the field count the same as the hazardous branch.
                returnString.Append("| ");
                returnString.Append("| ");
            }
            return returnString.ToString();
        }

        /// <summary>
        /// Always writes ten number/reference pairs, twenty fields in all; packages beyond the
        /// tenth are ignored.
        /// </summary>
        private string BuildPDF417PackageReferences(Shipment shipment)
        {
            var returnString = new StringBuilder();
            // Get the package references and send.
            if (shipment.Packages != null && shipment.Packages.Count > 0)
            {
                for (int i = 0; i < 10; i++)
                {
                    if (shipment.Packages.Count >= i + 1)
                    {
                        if (!string.IsNullOrWhiteSpace(shipment.Packages[i].Reference))
                        {
                            var packageRef = ShortenString(shipment.Packages[i].Reference, 24);
                            // Slot numbers are 1-based and references are cut to 24 characters.
                            returnString.Append("|" + (i + 1) + "|" + packageRef);
                        }
                        else
                        {
                            // A package without a reference gets a generated label such as
                            // "Piece3" for the third package.
                            returnString.Append("|" + (i + 1) + "|" + "Piece" + (i + 1));
                        }
                    }
                    else
                    {
                        // Slots past the last package still take two blank fields so the total
                        // stays at twenty.
                        returnString.Append("| | ");
                    }
                }
            }
            else
            {
                for (int i = 0; i < 10; i++)
                {
                    returnString.Append("| | ");
                }
            }
            return returnString.ToString();
        }

        /// <summary>
        /// Always writes five package slots of eight fields each: index, description, volume,
        /// weight, height, width, length and summed customs value. Packages beyond the fifth are
        /// ignored, and missing slots are filled with eight blanks.
        /// </summary>
        private string BuildPDF417Packages(Shipment shipment)
        {
            var returnString = new StringBuilder();
            // Setup default package barcode empty data.
            string defaultPackageData = "| | | | | | | | ";
            // Get the packages.
            if (shipment.Packages != null && shipment.Packages.Count > 0)
            {
                // Pinning the culture to en-US keeps '.' as the decimal point in the customs total
                // whatever the server culture is.
                var cul = CultureInfo.GetCultureInfo("en-US");
                // Only use up to five packages.
                for (int i = 0; i < 5; i++)
                {
                    // Determine if the package exists in the packages array.
                    if (shipment.Packages.Count >= i + 1)
                    {
                        returnString.Append("|" + (i + 1));
                        var packageDesc = ShortenString(shipment.Packages[i].PackagingDescription, 20);
                        returnString.Append("|" + (!string.IsNullOrWhiteSpace(packageDesc) ? packageDesc : " "));
                        // The volume default is only used when Volume is null.
                        returnString.Append(BuildPDF417DecimalValue(shipment.Packages[i].Volume, "0.000"));
                        // Weight has no default, so a null weight writes a blank field, unlike
                        // volume.
                        returnString.Append(BuildPDF417DecimalValue(shipment.Packages[i].Weight));
                        // Missing dimensions write three zeros, matching the "0" default used for
                        // each null dimension.
                        if (shipment.Packages[i].Dimensions != null)
                        {
                            returnString.Append(BuildPDF417IntegerValue(shipment.Packages[i].Dimensions.Height, "0"));
                            returnString.Append(BuildPDF417IntegerValue(shipment.Packages[i].Dimensions.Width, "0"));
                            returnString.Append(BuildPDF417IntegerValue(shipment.Packages[i].Dimensions.Length, "0"));
                        }
                        else
                        {
                            returnString.Append("|0|0|0");
                        }
                        // Summed as double, so decimal amounts are converted and only positive
                        // customs values count. For example articles worth 12.50 and 7.25 give
                        // "19.75".
                        double articleAmount = 0;
                        if (shipment.Packages[i].Articles != null)
                        {
                            foreach (PELVAVIOArticle article in shipment.Packages[i].Articles)
                                if (article.CustomsValue != null && article.CustomsValue.Amount > 0)
                                {
                                    articleAmount = articleAmount + (double)article.CustomsValue.Amount;
                                }
                        }
                        returnString.Append("|" + articleAmount.ToString("0.00", cul));
                    }
                    else
                    {
                        // Holds exactly eight blank fields, one per field of a filled slot.
                        returnString.Append(defaultPackageData);
                    }
                }
            }
            else
            {
                // With no packages, a single synthetic package is built from the shipment totals,
                // with 0.001 placeholder dimensions. Slots 2-5 are then padded blank.
                returnString.Append("|1");
                // The synthetic package uses the full goods description, without the 20-character
                // cut applied to real package descriptions.
                returnString.Append("|" + (!string.IsNullOrWhiteSpace(shipment.GoodDescription) ? shipment.GoodDescription : " "));
                // Shipment totals stand in for the package volume and weight; on a return these
                // are the raw totals, not the zeros written in the shipment-level fields.
                returnString.Append(BuildPDF417DecimalValue(shipment.TotalVolume));
                returnString.Append(BuildPDF417DecimalValue(shipment.TotalWeight));
                // Height, width and length are written as decimals here, while real packages use
                // whole numbers.
                returnString.Append("|0.001");
                returnString.Append("|0.001");
                returnString.Append("|0.001");
                // Customs value
                var articleTotal = string.Empty;
                if (shipment.InvoiceValue != null)
                {
                    // Invariant culture without a fixed format, so 100M writes "100" and 100.50M
                    // writes "100.50", whatever scale the decimal carries.
                    articleTotal = shipment.InvoiceValue.Amount.ToString(CultureInfo.InvariantCulture);
                }
                returnString.Append("|" + (!string.IsNullOrWhiteSpace(articleTotal) ? articleTotal : " "));
                // Packages 2 - 5, which are empty.
                for (int i = 2; i < 6; i++)
                {
                    // Runs four times, for slots 2 to 5.
                    returnString.Append(defaultPackageData);
                }
            }

            return returnString.ToString();
        }
        /// <summary>
        /// Produces one '|'-prefixed field: the value when present, else defaultValue, else a
        /// single space.
        /// </summary>
        private string BuildPDF417IntegerValue(int? integerValue, string defaultValue = "")
        {
            string returnValue = defaultValue;

            if (integerValue.HasValue)
            {
                returnValue = integerValue.ToString();
            }

            returnValue = "|" + (!string.IsNullOrWhiteSpace(returnValue) ? returnValue : " ");

            return returnValue;
        }
        /// <summary>
        /// Invariant culture keeps '.' as the decimal point, e.g. 2.5M gives "|2.5". Null with the
        /// default "" gives "| ", while the package volume passes "0.000" to write "|0.000".
        /// </summary>
        private string BuildPDF417DecimalValue(decimal? decimalValue, string defaultValue = "")
        {
            string returnValue = defaultValue;

            if (decimalValue.HasValue)
            {
                returnValue = decimalValue.Value.ToString(CultureInfo.InvariantCulture);
            }

            returnValue = "|" + (!string.IsNullOrWhiteSpace(returnValue) ? returnValue : " ");

            return returnValue;
        }

        /// <summary>
        /// Always writes six fields: four service code slots, then the insurance amount and
        /// currency.
        /// </summary>
        private string BuildPDF417Options(SpecialServices special, CountryCurrency shipmentCurrency)
        {
            var returnString = new StringBuilder();
            // Special Service Code Fields 
            if (special != null && special.AppliedSpecialServiceCodes != null && special.AppliedSpecialServiceCodes.Count > 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    // Only the first four codes are read. A blank code, or one excluded by
                    // DetermineIfOptionShouldBePrinted, still takes its slot as a blank, so it
                    // does not shift later codes forward.
                    if (special.AppliedSpecialServiceCodes.Count >= i + 1 && !string.IsNullOrWhiteSpace(special.AppliedSpecialServiceCodes[i]) && this.DetermineIfOptionShouldBePrinted(special.AppliedSpecialServiceCodes[i]))
                    {
                        returnString.Append("|" + special.AppliedSpecialServiceCodes[i]);
                    }
                    else
                    {
                        returnString.Append("| ");
                    }
                }
            }
            else
            {
                // Four blanks, the same count as the loop above.
                returnString.Append("| | | | ");
            }
            // Declared Insurance Value
            if (special != null && special.Insurance != null && special.Insurance.Enabled)
            {
                // The amount is formatted with the current culture and no fixed format, and it is
                // paired with the shipment currency whether or not the shipment is a return.
                var insuranceString = special.Insurance.Amount.ToString();
                returnString.Append("|" + (!string.IsNullOrWhiteSpace(insuranceString) ? insuranceString : "0.00"));
                var shipmentCurrencyString = string.Empty;
                if (shipmentCurrency != null)
                {
                    shipmentCurrencyString = shipmentCurrency.CurrencyAbbrev;
                }
                returnString.Append("|" + (!string.IsNullOrWhiteSpace(shipmentCurrencyString) ? shipmentCurrencyString : " "));
            }
            else
            {
                // If not insured leave blank.
                returnString.Append("|0.00| ");
            }

            return returnString.ToString();
        }
        /// <summary>
        /// The sender block has ten fields (account number first); any other block has nine. A null
        /// address produces the same count of blanks.
        /// </summary>
        private string BuildPDF417Address(Address add, bool isSender)
        {
            var returnString = new StringBuilder();
            if (add != null)
            {
                // Only add this field if this address is the sender.
                if (isSender)
                {
                    // AccountNumber
                    returnString.Append("|" + (!string.IsNullOrWhiteSpace(add.AccountNumber) ? add.AccountNumber : " "));
                }
                // CompanyName
                returnString.Append("|" + (!string.IsNullOrWhiteSpace(add.CompanyName) ? add.CompanyName : " "));
                // Address1
                returnString.Append("|" + (!string.IsNullOrWhiteSpace(add.Address1) ? add.Address1 : " "));
                // Address2
                returnString.Append("|" + (!string.IsNullOrWhiteSpace(add.Address2) ? add.Address2 : " "));
                // City
                returnString.Append("|" + (!string.IsNullOrWhiteSpace(add.City) ? add.City : " "));
                // PostalCode
                returnString.Append("|" + (!string.IsNullOrWhiteSpace(add.PostalCode) ? add.PostalCode : " "));
                // StateProvCode leave blank if receiver
                if (isSender)
                {
                    // Only the sender block carries a state; other blocks keep the field but write
                    // a blank.
                    returnString.Append("|" + (!string.IsNullOrWhiteSpace(add.State) ? add.State : " "));
                }
                else
                {
                    returnString.Append("| ");
                }
                // CountryCode
                returnString.Append("|" + (!string.IsNullOrWhiteSpace(add.Country) ? add.Country : " "));
                // ContactName
                var contactName = this.ShortenString(add.ContactName, 22);
                // The contact name is cut to 22 characters, while the other address parts are
                // written at full length.
                returnString.Append("|" + (!string.IsNullOrWhiteSpace(contactName) ? contactName : " "));
                // Telephone
                returnString.Append("|" + (!string.IsNullOrWhiteSpace(add.Telephone) ? add.Telephone : " "));
            }
            else
            {
                // Always put empty.
                var emptyAddress = "| | | | | | | | | ";
                // The extra leading blank stands in for the sender-only account field.
                if (isSender)
                {
                    emptyAddress = "| " + emptyAddress;
                }
                returnString.Append(emptyAddress);
            }
            return returnString.ToString();
        }

        /// <summary>
        /// Builds the UK fixed-width record with no separators, in which every position is fixed.
        /// Most fields are right-aligned in space padding and cut to their width, so a long value
        /// loses its tail. Consignment, service, depot, receiver, count, weight, reference,
        /// account, company name and instructions appear in that order. delivery and
        /// shipment.Sender must not be null.
        /// </summary>
        internal string BuildPDF417UKBarcodeString(Shipment shipment, string source, Address delivery)
        {
            var returnString = new StringBuilder();

            // Format version.
            returnString.Append("02");

            // Consignment Number with Mod 11 check digit.
            var consignmentNumber = string.IsNullOrWhiteSpace(shipment.ConsignmentNumber) ? " " : shipment.ConsignmentNumber;
            // Only an 8-character number gets the check digit, making 9. That number must be all
            // digits, or the check digit calculation throws.
            if (shipment.ConsignmentNumber != null && shipment.ConsignmentNumber.Length == 8)
            {
                consignmentNumber = ModifyConsignmentNumberMod11(shipment.ConsignmentNumber);
            }
            // The only left-aligned field, padded on the right. A blank number trims to "" and
            // becomes nine spaces.
            returnString.Append(this.FillString(consignmentNumber.Trim(), 9, false, " "));

            // Service Code
            var division = (shipment.Service != null && !string.IsNullOrWhiteSpace(shipment.Service.Division)) ? shipment.Service.Division : "G";
            returnString.Append(this.FillString(division.ToUpper(), 3, true, " "));
            var productCode = (shipment.Service != null && !string.IsNullOrWhiteSpace(shipment.Service.ProductCode)) ? shipment.Service.ProductCode : " ";
            returnString.Append(this.FillString(productCode.ToUpper(), 5, true, " "));

            // Destination depot
            var depot = (delivery.Routing != null && delivery.Routing.DomDestinationDepotNumeric > 0) ? delivery.Routing.DomDestinationDepotNumeric.ToString() : " ";
            // A missing routing or a depot of 0 or less gives a blank, right-aligned in 3
            // characters; a depot above 999 is cut to its first three digits.
            returnString.Append(this.FillString(depot, 3, true, " "));

            // Always the shipment's Receiver, never the delivery address passed in, and it must
            // not be null.
            returnString.Append(BuildPDF417UKAddress(shipment.Receiver));

            // Package Count
            var totalPackages = (shipment.Packages != null && shipment.Packages.Count > 0) ? shipment.Packages.Count.ToString() : " ";
            returnString.Append(this.FillString(totalPackages, 5, true, " "));

            // Weight
            var totalWeight = shipment.TotalWeight != null ? shipment.TotalWeight.Value.ToString("0.00", CultureInfo.GetCultureInfo("en-US")) : " ";
            // Fixed two decimals with en-US, so 12.5 becomes "12.50" and then "  12.50" in 7
            // characters; heavier weights lose trailing digits to the cut.
            returnString.Append(this.FillString(totalWeight, 7, true, " "));

            // Consignment Description
            var consignmentDesc = !string.IsNullOrWhiteSpace(shipment.Reference) ? shipment.Reference : " ";
            returnString.Append(this.FillString(consignmentDesc, 15, true, " "));

            // Payment Account Number
            var paymentAccountNum = !string.IsNullOrWhiteSpace(shipment.Sender.AccountNumber) ? shipment.Sender.AccountNumber : " ";
            // Zero-padded on the left, so "12345" becomes "0000012345"; a missing account becomes
            // nine zeros and a space.
            returnString.Append(this.FillString(paymentAccountNum, 10, true, "0"));

            // Contact Name
            var contactName = !string.IsNullOrWhiteSpace(shipment.Sender.CompanyName) ? shipment.Sender.CompanyName : " ";
            returnString.Append(this.FillString(contactName, 30, true, " "));

            // Consignment Service Code
            returnString.Append("11");

            // Secondary service code, not used
            returnString.Append("     ");

            // Club Indicator
            returnString.Append("CN");

            // Insurance indicator, inferred from the presence of an insurance special service.
            var insurance = (shipment.SpecialServices != null && shipment.SpecialServices.Insurance != null && shipment.SpecialServices.Insurance.Amount > 0) ? "1" : "0";
            // Decided by the insurance amount alone; the Enabled flag is not checked here.
            returnString.Append(insurance);

            // Collection ID, not used
            returnString.Append("    0");

            // Saturday Service not used
            returnString.Append("     ");

            // Delivery instructions
            var instructions = !string.IsNullOrWhiteSpace(shipment.DeliveryInstructions) ? shipment.DeliveryInstructions : " ";
            // Instructions take the final 37 characters of the record.
            returnString.Append(this.FillString(instructions, 37, true, " "));

            return returnString.ToString();
        }

        private string BuildPDF417UKAddress(Address receiver)
        {
            var returnString = new StringBuilder();

            // Address Line 1
            var address1 = !string.IsNullOrWhiteSpace(receiver.CompanyName) ? receiver.CompanyName : " ";
            returnString.Append(this.FillString(address1, 30, true, " "));

            // Address Line 2
            var address2 = !string.IsNullOrWhiteSpace(receiver.Address1) ? receiver.Address1 : " ";
            returnString.Append(this.FillString(address2, 30, true, " "));

            // Address Line 3
            var address3 = !string.IsNullOrWhiteSpace(receiver.Address2) ? receiver.Address2 : " ";
            returnString.Append(this.FillString(address3, 30, true, " "));

            // Address Line 4
            var address4 = !string.IsNullOrWhiteSpace(receiver.Address3) ? receiver.Address3 : " ";
            returnString.Append(this.FillString(address4, 30, true, " "));

            // City
            var country = !string.IsNullOrWhiteSpace(receiver.City) ? receiver.City : " ";
            // The City value fills two consecutive 15-character slots, and a third slot is left as
            // 15 spaces.
            returnString.Append(this.FillString(country, 15, true, " "));
            returnString.Append(this.FillString(country, 15, true, " "));
            returnString.Append(this.FillString("", 15, true, " "));

            // Postcode - May contain a space
            var postCode = !string.IsNullOrWhiteSpace(receiver.PostalCode) ? receiver.PostalCode : " ";
            // A postcode longer than 10 characters keeps only its first 10.
            returnString.Append(this.FillString(postCode, 10, true, " "));

            return returnString.ToString();
        }

        /// <summary>
        /// Appends a weighted mod-11 check digit to an 8-digit number, using weights
        /// 8,6,4,2,3,5,9,7 from left to right. For "12345678" the sum is 8+12+12+8+15+30+63+56 =
        /// 204, and 204 mod 11 = 6, so the digit is 11-6 = 5, giving "123456785".
        /// </summary>
        internal string ModifyConsignmentNumberMod11(string consignmentNumber)
        {
            // Throws FormatException before any digit is weighted when the input is not a valid
            // integer.
            int intConNumber = Convert.ToInt32(consignmentNumber);

            int digit1 = Convert.ToInt32(consignmentNumber.Substring(0, 1)) * 8; // x8
            digit1 = digit1 + Convert.ToInt32(consignmentNumber.Substring(1, 1)) * 6; // x6
            digit1 = digit1 + Convert.ToInt32(consignmentNumber.Substring(2, 1)) * 4; // x4
            digit1 = digit1 + Convert.ToInt32(consignmentNumber.Substring(3, 1)) * 2; // x2
            digit1 = digit1 + Convert.ToInt32(consignmentNumber.Substring(4, 1)) * 3; // x3
            digit1 = digit1 + Convert.ToInt32(consignmentNumber.Substring(5, 1)) * 5; // x5
            digit1 = digit1 + Convert.ToInt32(consignmentNumber.Substring(6, 1)) * 9; // x9
            digit1 = digit1 + Convert.ToInt32(consignmentNumber.Substring(7, 1)) * 7; // x7

            // The remainder is found as the fractional part of sum/11; for 204 that is 18.5454…
            // minus 18, about 0.5454.
            double r = ((double)digit1 / 11);
            r = r - (digit1 / 11);

            // Multiplying by 11 brings back the remainder (0.5454… × 11 = 6); rounding absorbs the
            // floating-point error, so the cast does not truncate 5.9999… down to 5.
            digit1 = (int)Math.Round(r * 11);
            int digit2 = 11 - digit1;

            // Remainders 2 to 10 give digits 9 to 1 directly. A remainder of 1 would give 10,
            // mapped to 0, and a remainder of 0 would give 11, mapped to 5, so the appended digit
            // is always a single character.
            switch (digit2)
            {
                case 10:
                    digit2 = 0;
                    break;
                case 11:
                    digit2 = 5;
                    break;
                default:
                    break;
            }

            consignmentNumber = consignmentNumber + digit2.ToString();
            return consignmentNumber;
        }
    }
}
