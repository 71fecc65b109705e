/*
 * Holds one static lookup table per shipping enum, each turning an enum value into the display
 * text used for it, such as a service name, a currency name or a label format. All tables are
 * built by static field initializers the first time any member of the class is touched. A
 * collection initializer calls Add for each entry, so a duplicate key in any single table throws
 * during type initialization. After that, every later access to any table throws
 * TypeInitializationException as well. Readers use the indexer, which throws KeyNotFoundException
 * for a value with no entry, or TryGetValue, or enumerate a table to fill a list. Because the
 * fields are public and not readonly, the dictionaries are process-wide shared state that any code
 * can replace or edit.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// A static class with no methods; its only members are the tables below, each a Dictionary
    /// from an enum to a string. Adding, removing or reassigning an entry changes what every other
    /// reader sees. Dictionary allows many concurrent readers only while nobody writes, so any
    /// run-time edit needs outside locking.
    /// </summary>
    [Serializable]
    public static class EnumNames
    {
        /// <summary>
        /// Obsolete with no message and no error flag, so each use still compiles, with a warning.
        /// The table is built at type initialization along with all the others. Its NONE key maps
        /// to "Select", the prompt text that most tables here give their empty member.
        /// </summary>
        [Obsolete]
        public static Dictionary<NAFTAProducer, string> NAFTAProducerTypes = new Dictionary<NAFTAProducer, string>()
        {
            { NAFTAProducer.NONE, "Select" },
            { NAFTAProducer.Same, "Same" },
            { NAFTAProducer.Unknown, "Unknown" },
            { NAFTAProducer.AvailableToCustomsOnRequest, "Available to customs on request" },
            { NAFTAProducer.AttachedProducersList, "Attached producers list" },
            { NAFTAProducer.Other, "Other" }
        };

        /// <summary>
        /// The text does not repeat the member name: Print gives "Return Label". Enum.Parse
        /// therefore cannot turn a value from this table back into a ReturnType; going from text to
        /// key means searching the values. The empty member is None here, where several other enums
        /// use NONE.
        /// </summary>
        public static Dictionary<ReturnType, string> returnTypes = new Dictionary<ReturnType, string>()
		{
			{ ReturnType.None, "Select" },
			{ ReturnType.Print, "Return Label" },
			{ ReturnType.EmailLabel, "Email Label" },
			{ ReturnType.ReturnTag, "Return Tag" }
		};


        /// <summary>
        /// Package kinds keyed by three-letter members, each mapped to its spelled-out form. For
        /// example, BBL gives "Barrel", PAL gives "Pail" and PLT gives "Pallet". Nothing indexes by
        /// text, so mapping a chosen label back to its key means a linear search of the values.
        /// </summary>
        public static Dictionary<AdmissibilityPackageType, string> admissibilityPackageTypes = new Dictionary<AdmissibilityPackageType, string>()
		{
			{ AdmissibilityPackageType.NONE, "Select" },
			{ AdmissibilityPackageType.BAG, "Bag" },
			{ AdmissibilityPackageType.BBL, "Barrel" },
			{ AdmissibilityPackageType.BSK, "Basket or hamper" },
			{ AdmissibilityPackageType.BOX, "Box" },
			{ AdmissibilityPackageType.BXT, "Bucket" },
			{ AdmissibilityPackageType.BDL, "Bundle" },
			{ AdmissibilityPackageType.CTN, "Carton" },
			{ AdmissibilityPackageType.CAS, "Case" },
			{ AdmissibilityPackageType.CNT, "Container" },
			{ AdmissibilityPackageType.CRT, "Crate" },
			{ AdmissibilityPackageType.CYL, "Cylinder" },
			{ AdmissibilityPackageType.DRM, "Drum" },
			{ AdmissibilityPackageType.ENV, "Envelope" },
			{ AdmissibilityPackageType.PKG, "Package" },
			{ AdmissibilityPackageType.PAL, "Pail" },
			{ AdmissibilityPackageType.PLT, "Pallet" },
			{ AdmissibilityPackageType.PCS, "Pieces" },
			{ AdmissibilityPackageType.REL, "Reel" },
			{ AdmissibilityPackageType.ROL, "Roll" },
			{ AdmissibilityPackageType.SKD, "Skid" },
			{ AdmissibilityPackageType.TNK, "Tank" },
			{ AdmissibilityPackageType.TBE, "Tube" }
		};

		/// <summary>
		/// Each text starts with a three-character token, then an em dash (U+2014), then a
		/// description. Spacing after the dash varies: "PDF—Portable Document Format" has no space,
		/// while "46P— 4 x 6 PDF" has one. Code that splits out the token must split on the em
		/// dash, not a hyphen, and trim the remainder. There is no prompt entry, so the indexer
		/// throws for any LabelTypes value not listed.
		/// </summary>
		public static Dictionary<LabelTypes, string> printerLabelTypes = new Dictionary<LabelTypes, string>()
		{
			{LabelTypes.Eltron199, "199—Eltron LP2348/LP2443 4 x 6 doc tab"},
			{LabelTypes.Eltron299, "299—Eltron LP2348/LP2443 4 x 6 (non doc tab)"},
			{LabelTypes.Eltron399, "399—Eltron/Zebra EPL 4 x 8"},
			{LabelTypes.Eltron499, "499—Eltron/Zebra EPL 4 x 9"},
			{LabelTypes.Zebra188, "188—Zebra* DA402 4 x 6 doc tab"},
			{LabelTypes.Zebra288, "288— Zebra* DA402 4 x 6 (non doc tab)"},
			{LabelTypes.Zebra388, "388— Zebra 4 x 8"},
			{LabelTypes.Zebra488, "488— Zebra 4 x 9"},
			{LabelTypes.DIB, "DIB— Laser Labels"},
			{LabelTypes.DIB4x6, "46D— 4 x 6 DIB"},
			{LabelTypes.DIB4x8, "48D— 4 x 8 DIB"},
			{LabelTypes.DIB4x9, "49D— 4 x 9 DIB"},
			{LabelTypes.PDF, "PDF—Portable Document Format"},
			{LabelTypes.PDF4x6, "46P— 4 x 6 PDF"},
			{LabelTypes.PDF4x8, "48P—4 x 8 PDF"},
			{LabelTypes.PDF4x9, "49P—4 x 9 PDF"},
			{LabelTypes.PNG, "PNG—Portable Network Graphics"},
			{LabelTypes.PNG4x6, "46L—4 x 6 PNG"},
			{LabelTypes.PNG4x8, "48L—4 x 8 PNG"},
			{LabelTypes.PNG4x9, "49L—4 x 9 PNG"}
		};

		/// <summary>
		/// Each text is a single letter, a spaced hyphen and a name; for example, ThermalLabel
		/// gives "T - Thermal". The letter is written into the string, not computed from the enum,
		/// so renaming or reordering members leaves it unchanged. This table has no prompt entry.
		/// </summary>
		public static Dictionary<PrinterTypes, string> printerTypes = new Dictionary<PrinterTypes, string>()
		{
			{ PrinterTypes.NoLabel, "N - No Label" },
			{ PrinterTypes.ThermalLabelMultipleFiles, "F - Thermal Buffer Multiple Files" },
			{ PrinterTypes.TheremalLabelSingleFile, "S - Thermal Buffer Single File" },
			{ PrinterTypes.TwoDBarcodeCustomLabel, "B - 2D Barcode for Custom labels" },
			{ PrinterTypes.ThermalLabel, "T - Thermal" }
		};

		/// <summary>
		/// NONE maps to the "Select" prompt. The other six members map to title-cased phrases, such
		/// as RepairAndReturn to "Repair And Return" and NotSold to "Not Sold".
		/// </summary>
		public static Dictionary<CIPurposeOfShipment, string> purposeOfShipment = new Dictionary<CIPurposeOfShipment, string>()
		{
			{ CIPurposeOfShipment.NONE, "Select" },
			{ CIPurposeOfShipment.Gift, "Gift" },
			{ CIPurposeOfShipment.NotSold, "Not Sold" },
			{ CIPurposeOfShipment.PersonalEffects, "Personal Effects" },
			{ CIPurposeOfShipment.RepairAndReturn, "Repair And Return" },
			{ CIPurposeOfShipment.Sample, "Sample" },
			{ CIPurposeOfShipment.Sold, "Sold" }
		};

		/// <summary>
		/// The empty member None maps to "None", not "Select", so a list built from this table
		/// offers no offset as a real choice instead of a prompt. The distance is held only in the
		/// text, as in OneInch to "1 Inch" and ThreeInch to "3 Inches". Code that needs a number of
		/// inches must map the enum itself.
		/// </summary>
		public static Dictionary<PrinterOffset, string> printerOffset = new Dictionary<PrinterOffset, string>()
		{
			{ PrinterOffset.None, "None" },
			{ PrinterOffset.OneInch, "1 Inch" },
			{ PrinterOffset.TwoInch, "2 Inches" },
			{ PrinterOffset.ThreeInch, "3 Inches" }
		};

		/// <summary>
		/// Only two report printer kinds, with no prompt entry. Any other PaperPrinterType value
		/// has no text here, and the indexer throws for it.
		/// </summary>
		public static Dictionary<PaperPrinterType, string> reportPrinterTypes = new Dictionary<PaperPrinterType, string>()
		{
			{ PaperPrinterType.LaserPrinter, "Laser Printer" },
			{ PaperPrinterType.FormFeed, "Form Feed" }
		};

		/// <summary>
		/// After the NONE prompt, each text opens with a two-digit code from 01 to 06 in listed
		/// order, then " - " and the charge name; Tax gives "05 - Tax". The code is fixed text and
		/// is not derived from the enum's numeric value.
		/// </summary>
		public static Dictionary<CIMiscellaneousCharges, string> ciMiscChargesTypes = new Dictionary<CIMiscellaneousCharges, string>()
		{
			{ CIMiscellaneousCharges.NONE, "Select" },
			{ CIMiscellaneousCharges.Royalties_and_License_Fees, "01 - Royalties and License Fees" },
			{ CIMiscellaneousCharges.Handling_Fees, "02 - Handling Fees" },
			{ CIMiscellaneousCharges.Commissions, "03 - Commissions" },
			{ CIMiscellaneousCharges.Discounts, "04 - Discounts" },
			{ CIMiscellaneousCharges.Tax, "05 - Tax" },
			{ CIMiscellaneousCharges.Other, "06 - Other" }
		};

		/// <summary>
		/// The largest free-text table. A few values keep a leading or trailing space as written:
		/// InvoicesCompleted gives " Invoices (Completed)", ShippingDocuments gives " Shipping
		/// Documents" and AnalysisReports gives "Analysis Reports ". Any comparison or reverse
		/// lookup by text should trim both sides first.
		/// </summary>
		public static Dictionary<InternationalDocumentDescriptions, string> internationalDocumentDescriptions = new Dictionary<InternationalDocumentDescriptions, string>()
		{
			{ InternationalDocumentDescriptions.NONE, "Select" },
			{ InternationalDocumentDescriptions.CorrespondenceNoCommercialValue, "Correspondence/No Commercial Value" },
			{ InternationalDocumentDescriptions.AccountingDocuments, "Accounting Documents" },
			{ InternationalDocumentDescriptions.AnalysisReports, "Analysis Reports " },
			{ InternationalDocumentDescriptions.ApplicationsCompleted, "Applications (Completed)" },
			{ InternationalDocumentDescriptions.BankStatements, "Bank Statements" },
			{ InternationalDocumentDescriptions.BidQuotations, "Bid Quotations" },
			{ InternationalDocumentDescriptions.BirthCertificates, "Birth Certificates" },
			{ InternationalDocumentDescriptions.MedicalRecords, "Medical Records" },
			{ InternationalDocumentDescriptions.BillsofSale, "Bills of Sale" },
			{ InternationalDocumentDescriptions.Bonds, "Bonds" },
			{ InternationalDocumentDescriptions.BusinessCorrespondence, "Business Correspondence" },
			{ InternationalDocumentDescriptions.ChecksCompleted, "Checks (Completed)" },
			{ InternationalDocumentDescriptions.ClaimFiles, "Claim Files" },
			{ InternationalDocumentDescriptions.ClosingStatements, "Closing Statements" },
			{ InternationalDocumentDescriptions.ConferenceReports, "Conference Reports" },
			{ InternationalDocumentDescriptions.Contracts, "Contracts" },
			{ InternationalDocumentDescriptions.CostEstimates, "Cost Estimates" },
			{ InternationalDocumentDescriptions.CourtTranscripts, "Court Transcripts" },
			{ InternationalDocumentDescriptions.CreditApplications, "Credit Applications" },
			{ InternationalDocumentDescriptions.DataSheets, "Data Sheets" },
			{ InternationalDocumentDescriptions.Deeds, "Deeds" },
			{ InternationalDocumentDescriptions.EmploymentPapers, "Employment Papers" },
			{ InternationalDocumentDescriptions.EscrowInstructions, "Escrow Instructions" },
			{ InternationalDocumentDescriptions.ExportPapers, "Export Papers" },
			{ InternationalDocumentDescriptions.FinancialStatements, "Financial Statements" },
			{ InternationalDocumentDescriptions.ImmigrationPapers, "Immigration Papers" },
			{ InternationalDocumentDescriptions.IncomeStatements, "Income Statements" },
			{ InternationalDocumentDescriptions.InsuranceDocuments, "Insurance Documents" },
			{ InternationalDocumentDescriptions.InterofficeMemos, "Interoffice Memos" },
			{ InternationalDocumentDescriptions.InventoryReports, "Inventory Reports" },
			{ InternationalDocumentDescriptions.InvoicesCompleted, " Invoices (Completed)" },
			{ InternationalDocumentDescriptions.Leases, "Leases" },
			{ InternationalDocumentDescriptions.LegalDocuments, "Legal Documents" },
			{ InternationalDocumentDescriptions.LettersandCards, "Letters and Cards" },
			{ InternationalDocumentDescriptions.LetterofCreditPackets, "Letter of Credit Packets" },
			{ InternationalDocumentDescriptions.LoanDocuments, "Loan Documents" },
			{ InternationalDocumentDescriptions.MarriageCertificates, "Marriage Certificates" },
			{ InternationalDocumentDescriptions.OfficeRecords, "Office Records" },
			{ InternationalDocumentDescriptions.OperatingAgreements, "Operating Agreements" },
			{ InternationalDocumentDescriptions.PatentApplications, "Patent Applications" },
			{ InternationalDocumentDescriptions.Permits, "Permits" },
			{ InternationalDocumentDescriptions.Photocopies, "Photocopies" },
			{ InternationalDocumentDescriptions.Proposals, "Proposals" },
			{ InternationalDocumentDescriptions.Prospectuses, "Prospectuses" },
			{ InternationalDocumentDescriptions.PurchaseOrders, "Purchase Orders" },
			{ InternationalDocumentDescriptions.Quotations, "Quotations" },
			{ InternationalDocumentDescriptions.ReservationConfirmation, "Reservation Confirmation" },
			{ InternationalDocumentDescriptions.Resumes, "Resumes" },
			{ InternationalDocumentDescriptions.SalesAgreements, "Sales Agreements" },
			{ InternationalDocumentDescriptions.SalesReports, "Sales Reports" },
			{ InternationalDocumentDescriptions.ShippingDocuments, " Shipping Documents" },
			{ InternationalDocumentDescriptions.StatementsReports, "Statements/Reports" },
			{ InternationalDocumentDescriptions.StatisticalData, "Statistical Data" },
			{ InternationalDocumentDescriptions.StockInformation, " Stock Information" },
			{ InternationalDocumentDescriptions.TaxPapers, "Tax Papers" },
			{ InternationalDocumentDescriptions.TradeConfirmation, "Trade Confirmation" },
			{ InternationalDocumentDescriptions.Transcripts, "Transcripts" },
			{ InternationalDocumentDescriptions.WarrantyDeeds, "Warranty Deeds" }
		};

		/// <summary>
		/// After the prompt, options are numbered 1 to 6 inside the text. The digit is part of the
		/// string, so reordering entries or enum members never renumbers them; AddListCODSurcharge
		/// always reads "4 - Add list C.O.D. surcharge".
		/// </summary>
		public static Dictionary<CODAddFreightCharges, string> codAddedFreightCharges = new Dictionary<CODAddFreightCharges, string>()
		{
			{ CODAddFreightCharges.None, "Select" },
			{ CODAddFreightCharges.AddDiscountedNetCharge, "1 - Add discounted net charge" },
			{ CODAddFreightCharges.AddListNetCharge, "2 - Add list net charge" },
			{ CODAddFreightCharges.AddDiscountedCODCharge, "3 - Add discounted C.O.D. charge" },
			{ CODAddFreightCharges.AddListCODSurcharge, "4 - Add list C.O.D. surcharge" },
			{ CODAddFreightCharges.AddDiscountedCustomerTotalCharge, "5 - Add discounted Customer Total Charge" },
			{ CODAddFreightCharges.AddListCustomerTotalCharge, "6 - Add list Customer Total Charge" }
		};

		/// <summary>
		/// Two dimension units, IN and CM, and no prompt entry. Any other DimensionMeasurementType
		/// value has no text here.
		/// </summary>
		public static Dictionary<DimensionMeasurementType, string> dimensionMeasurementType = new Dictionary<DimensionMeasurementType, string>()
		{
			{ DimensionMeasurementType.IN, "Inches" },
			{ DimensionMeasurementType.CM, "Centimeters" }
		};

		/// <summary>
		/// For I, II and III the text equals the member name, so ToString() would give the same
		/// result. NONE is the exception and shows "Select".
		/// </summary>
		public static Dictionary<HazMatPackingGroup, string> hazmatPackingType = new Dictionary<HazMatPackingGroup, string>()
		{
			{ HazMatPackingGroup.NONE, "Select" },
			{ HazMatPackingGroup.I, "I" },
			{ HazMatPackingGroup.II, "II" },
			{ HazMatPackingGroup.III, "III" }
		};

		/// <summary>
		/// Upper-case members map to singular title-case words, such as GALLON to "Gallon". The
		/// table is separate from unitsOfMeasureType, whose GAL and L entries also give "Gallon"
		/// and "Liter". Changing wording in one table does not change the other.
		/// </summary>
		public static Dictionary<HazardousMaterialUnitOfMeasure, string> hazmatUOM = new Dictionary<HazardousMaterialUnitOfMeasure, string>()
		{
			{ HazardousMaterialUnitOfMeasure.NONE, "Select" },
			{ HazardousMaterialUnitOfMeasure.GALLON, "Gallon" },
			{ HazardousMaterialUnitOfMeasure.GRAM, "Gram" },
			{ HazardousMaterialUnitOfMeasure.KILOGRAM, "Kilogram" },
			{ HazardousMaterialUnitOfMeasure.LITER, "Liter" },
			{ HazardousMaterialUnitOfMeasure.MILLILITER, "Milliliter" },
			{ HazardousMaterialUnitOfMeasure.OUNCE, "Ounce" },
			{ HazardousMaterialUnitOfMeasure.POUND, "Pound" },
			{ HazardousMaterialUnitOfMeasure.QUART, "Quart" },
			{ HazardousMaterialUnitOfMeasure.PINT, "Pint" }
		};

		/// <summary>
		/// Three delivery options plus the NONE prompt. DateCertain is the only member whose text
		/// splits its name into two words.
		/// </summary>
		public static Dictionary<HomeDeliveryType, string> homedeliveryType = new Dictionary<HomeDeliveryType, string>()
		{
			{ HomeDeliveryType.None, "Select" },
			{ HomeDeliveryType.Appointment, "Appointment" },
			{ HomeDeliveryType.DateCertain, "Date Certain" },
			{ HomeDeliveryType.Evening, "Evening" }
		};

		/// <summary>
		/// There is no prompt entry; every listed member is a real choice. Abbreviated members map
		/// to longer labels, such as Ref to "Customer Reference" and ID to "Shipment ID". RMA keeps
		/// its abbreviation inside the text.
		/// </summary>
		public static Dictionary<ReferenceType, string> referenceType = new Dictionary<ReferenceType, string>()
		{
			{ ReferenceType.Dep, "Department" },
			{ ReferenceType.Ref, "Customer Reference" },
			{ ReferenceType.Inv, "Invoice Number" },
			{ ReferenceType.PO, "Purchase Order Number" },
			{ ReferenceType.RMA, "RMA Number" },
			{ ReferenceType.ID, "Shipment ID" }
		};

		/// <summary>
		/// The numeric prefixes 01 to 04 are in the text and do not follow the listed order:
		/// Direct, listed before Indirect, carries 03 and Indirect carries 02. Sorting by displayed
		/// text gives 01, 02, 03, 04. Enumerating the dictionary follows its internal order, which
		/// Dictionary does not document.
		/// </summary>
		public static Dictionary<SignatureTypes, string> signatureType = new Dictionary<SignatureTypes, string>()
		{
			{ SignatureTypes.NONE, "Select Signature Type" },
			{ SignatureTypes.DelWithOut, "01 - Deliver Without Signature" },
			{ SignatureTypes.Direct, "03 - Direct Signature Required" },
			{ SignatureTypes.Indirect, "02 - Indirect Signature Required" },
			{ SignatureTypes.Adult, "04 - Adult Signature Required" }
		};

		/// <summary>
		/// The five non-prompt texts are the SmartPostEndorsementTypes member names split into
		/// words. NONE shows "Select".
		/// </summary>
		public static Dictionary<SmartPostEndorsementTypes, string> smartpostEndoresementType = new Dictionary<SmartPostEndorsementTypes, string>()
		{
			{ SmartPostEndorsementTypes.NONE, "Select" },
			{ SmartPostEndorsementTypes.CarrierLeaveIfNoResponse, "Carrier Leave If No Response" },
			{ SmartPostEndorsementTypes.AddressServiceRequested, "Address Service Requested" },
			{ SmartPostEndorsementTypes.ForwardingServiceRequested, "Forwarding Service Requested" },
			{ SmartPostEndorsementTypes.ReturnServiceRequested, "Return Service Requested" },
			{ SmartPostEndorsementTypes.ChangeServiceRequested, "Change Service Requested" }
		};

		/// <summary>
		/// These texts match the SmartPost entries of serviceTypes below, but live in a separate
		/// dictionary keyed by a different enum, so editing one leaves the other unchanged. The
		/// pairing of key to text is fixed here, not inferred from names. For example,
		/// SmartPostParcelSelect gives the "PS Lightweight" text and SmartPostParcelPost gives
		/// "Parcel Select".
		/// </summary>
		public static Dictionary<SmartPostServiceTypes, string> smartpostServiceType = new Dictionary<SmartPostServiceTypes, string>()
		{
			{ SmartPostServiceTypes.NONE, "Select" },
			{ SmartPostServiceTypes.SmartPostParcelSelect, "PriraVik SmartPost® PS Lightweight" },
			{ SmartPostServiceTypes.SmartPostBoundPrintedMatter, "PriraVik SmartPost® Bound Printed Matter" },
			{ SmartPostServiceTypes.SmartPostMedia, "PriraVik SmartPost® Media" },
			{ SmartPostServiceTypes.SmartPostParcelPost, "PriraVik SmartPost® Parcel Select" },
			{ SmartPostServiceTypes.SmartPostReturns, "PriraVik SmartPost® Returns" }
		};

		/// <summary>
		/// Two weight units, LBS to "Pounds" and KGS to "Kilograms", and no prompt entry.
		/// </summary>
		public static Dictionary<WeightType, string> weightType = new Dictionary<WeightType, string>()
        {
            { WeightType.LBS, "Pounds" },
            { WeightType.KGS, "Kilograms" }
        };

		/// <summary>
		/// After the prompt, each text opens with a digit 1 to 6 in listed order. The spacing after
		/// the digit is not uniform; entry 3 reads "3-  Carriage paid to/costs &amp; freight". Code
		/// that reads the digit should take the characters before the first hyphen and trim them.
		/// </summary>
		public static Dictionary<TermsOfSale, string> termsOfSaleType = new Dictionary<TermsOfSale, string>()
		{
			{ TermsOfSale.NONE, "Select" },
			{ TermsOfSale.FreeCarrier_FreeOnBoard, "1 - Free Carrier/Free On Board" },
			{ TermsOfSale.CarriageInsurancePaid_CostInsuranceFreight, "2 - Carriage and insurance paid to/costs, insurance, and freight" },
			{ TermsOfSale.CostsAndFreight_CostsPaidTo, "3-  Carriage paid to/costs & freight" },
			{ TermsOfSale.EXWorks, "4 - Ex Works" },
			{ TermsOfSale.DeliverDutyUnpaid, "5 - Delivered duty unpaid" },
			{ TermsOfSale.DeliverDutyPaid, "6 - Delivered duty paid" }
		};

		/// <summary>
		/// The largest unit table. The text is not unique across keys: GRO and GR both give
		/// "Gross", and M and MET both give "Meters". A reverse lookup from text to key can
		/// therefore match more than one key and must pick one. Some values keep a trailing space,
		/// such as C's "One Hundred or Celsius ", so text comparisons should trim.
		/// </summary>
		public static Dictionary<UnitOfMeasure, string> unitsOfMeasureType = new Dictionary<UnitOfMeasure, string>()
		{
			{ UnitOfMeasure.NONE, "Select" },
			{ UnitOfMeasure.DOZ, "Dozen" },
			{ UnitOfMeasure.GRO, "Gross" },
			{ UnitOfMeasure.L, "Liter" },
			{ UnitOfMeasure.LB, "Pound" },
			{ UnitOfMeasure.B56, "56 Pound Bushel" },
			{ UnitOfMeasure.MSF, "Thousand Square Feet" },
			{ UnitOfMeasure.OZ, "Ounces" },
			{ UnitOfMeasure.BBL, "Barrel" },
			{ UnitOfMeasure.BFT, "Board Feet" },
			{ UnitOfMeasure.BTU, "British Thermal Unit" },
			{ UnitOfMeasure.BU, "Bushel" },
			{ UnitOfMeasure.C, "One Hundred or Celsius " },
			{ UnitOfMeasure.CAR, "Carat" },
			{ UnitOfMeasure.CD, "Cord" },
			{ UnitOfMeasure.CFT, "Cubic Foot/Feet" },
			{ UnitOfMeasure.CG, "Centigrams" },
			{ UnitOfMeasure.CGM, "Content Gram" },
			{ UnitOfMeasure.CKG, "Content Kilogram " },
			{ UnitOfMeasure.CLB, "Content Pound" },
			{ UnitOfMeasure.CLF, "One Hundred Leaves" },
			{ UnitOfMeasure.CM, "Centimeter" },
			{ UnitOfMeasure.CM3, "Cubic Centimeters" },
			{ UnitOfMeasure.CRT, "Crate" },
			{ UnitOfMeasure.CSI, "100 Square Inches" },
			{ UnitOfMeasure.CTN, "Content Ton" },
			{ UnitOfMeasure.CUR, "Curie" },
			{ UnitOfMeasure.CWT, "Hundred Weight" },
			{ UnitOfMeasure.CY, "Clean Yield" },
			{ UnitOfMeasure.CYD, "Cubic Yard" },
			{ UnitOfMeasure.CYG, "Clean Yield Gram" },
			{ UnitOfMeasure.CYK, "Clean Yield Kilogram " },
			{ UnitOfMeasure.DEG, "Degree" },
			{ UnitOfMeasure.DPC, "Dozen Pieces" },
			{ UnitOfMeasure.DPR, "Dozen Pair" },
			{ UnitOfMeasure.E, "Each" },
			{ UnitOfMeasure.F, "Fahrenheit" },
			{ UnitOfMeasure.FT, "Feet" },
			{ UnitOfMeasure.G, "Grams" },
			{ UnitOfMeasure.GAL, "Gallon" },
			{ UnitOfMeasure.GR, "Gross" },
			{ UnitOfMeasure.GRL, "Gross Lines" },
			{ UnitOfMeasure.GRM, "Gram" },
			{ UnitOfMeasure.HUN, "Hundreds" },
			{ UnitOfMeasure.HZ, "Hertz" },
			{ UnitOfMeasure.JWL, "Jewels" },
			{ UnitOfMeasure.K, "1,000" },
			{ UnitOfMeasure.KG, "Kilogram" },
			{ UnitOfMeasure.KHZ, "Kilohertz" },
			{ UnitOfMeasure.KM, "1,000 Meters" },
			{ UnitOfMeasure.KM2, "1,000 Square Meters" },
			{ UnitOfMeasure.KM3, "1,000 Cubic Meters" },
			{ UnitOfMeasure.KN, "Kilo Newton" },
			{ UnitOfMeasure.KPA, "Kilopascal" },
			{ UnitOfMeasure.KSB, "1,000 Standard Brick" },
			{ UnitOfMeasure.KW, "Kilowatts" },
			{ UnitOfMeasure.KWH, "Kilowatt-hours" },
			{ UnitOfMeasure.LBC, "Pound Including Container" },
			{ UnitOfMeasure.LF, "Leaf" },
			{ UnitOfMeasure.LFT, "Linear Foot" },
			{ UnitOfMeasure.LIN, "Linear" },
			{ UnitOfMeasure.LNM, "Linear Meters" },
			{ UnitOfMeasure.LTR, "Liters" },
			{ UnitOfMeasure.LYD, "Linear Yard" },
			{ UnitOfMeasure.M, "Meters" },
			{ UnitOfMeasure.M2, "Square Meters" },
			{ UnitOfMeasure.M3, "Cubic Meters" },
			{ UnitOfMeasure.MBE, "Thousand Std Brick Equivalent" },
			{ UnitOfMeasure.MBF, "Thousand Board Feet" },
			{ UnitOfMeasure.MBQ, "Megabacquerel" },
			{ UnitOfMeasure.MC, "Millicurie" },
			{ UnitOfMeasure.MCF, "Thousand Cubic Feet" },
			{ UnitOfMeasure.MET, "Meters" },
			{ UnitOfMeasure.MFT, "Thousand Feet" },
			{ UnitOfMeasure.MG, "Milligram" },
			{ UnitOfMeasure.ML, "Milliliter" },
			{ UnitOfMeasure.MLF, "Thousand Linear Feet" },
			{ UnitOfMeasure.MPA, "Millipascal" },
			{ UnitOfMeasure.MSI, "Thousand Square Inches" },
			{ UnitOfMeasure.MYD, "Thousand Yards" },
			{ UnitOfMeasure.NO, "Number" },
			{ UnitOfMeasure.PC, "Piece" },
			{ UnitOfMeasure.PCS, "Pieces" },
			{ UnitOfMeasure.PFG, "Proof Gallon" },
			{ UnitOfMeasure.PFL, "Proof Liter" },
			{ UnitOfMeasure.PK, "Pack (Cards)" },
			{ UnitOfMeasure.PR, "Pair" },
			{ UnitOfMeasure.PRS, "Pair or Pairs" },
			{ UnitOfMeasure.PSI, "Pounds Per Square Inch" },
			{ UnitOfMeasure.QT, "Quart" },
			{ UnitOfMeasure.ROL, "Roll" },
			{ UnitOfMeasure.SBE, "Standard Brick Equivalent" },
			{ UnitOfMeasure.SFT, "Square Foot" },
			{ UnitOfMeasure.SQ, "Square(s)" },
			{ UnitOfMeasure.SQI, "Square Inch" },
			{ UnitOfMeasure.STN, "Short Ton" },
			{ UnitOfMeasure.SYD, "Square Yard" },
			{ UnitOfMeasure.TOZ, "Troy Ounce" },
			{ UnitOfMeasure.X, "Quantity Not Required" },
			{ UnitOfMeasure.YD, "Yard" },
			{ UnitOfMeasure.YN, "Yarn" },
			{ UnitOfMeasure.ADJ, "Adjustments" }
		};

		/// <summary>
		/// Member names encode a section number with underscores, and the text writes it with dots
		/// and parentheses; NO_EEI_30_40c gives "NO EEI 30.40(c)". Each text is written out here,
		/// not derived from the member name, so every new member needs its own entry. C# collection
		/// initializers accept the trailing comma after the last entry.
		/// </summary>
		public static Dictionary<FTRExemptionTypes, string> ftrExceptionType = new Dictionary<FTRExemptionTypes, string>()
        {
            { FTRExemptionTypes.NONE, "Select" },
            { FTRExemptionTypes.NO_EEI_30_02, "NO EEI 30.02(d)" },
            { FTRExemptionTypes.NO_EEI_30_36, "NO EEI 30.36" },
            { FTRExemptionTypes.NO_EEI_30_37a, "NO EEI 30.37(a)" },
            { FTRExemptionTypes.NO_EEI_30_37b, "NO EEI 30.37(e)" },
            { FTRExemptionTypes.NO_EEI_30_37f, "NO EEI 30.37(f)" },
            { FTRExemptionTypes.NO_EEI_30_37g, "NO EEI 30.37(g)" },
            { FTRExemptionTypes.NO_EEI_30_37h, "NO EEI 30.37(h)" },
            { FTRExemptionTypes.NO_EEI_30_37i, "NO EEI 30.37(i)" },
            { FTRExemptionTypes.NO_EEI_30_37j, "NO EEI 30.37(j)" },
            { FTRExemptionTypes.NO_EEI_30_37k, "NO EEI 30.37(k)" },
            { FTRExemptionTypes.NO_EEI_30_37l, "NO EEI 30.37(l)" },
            { FTRExemptionTypes.NO_EEI_30_37p, "NO EEI 30.37(p)" },
            { FTRExemptionTypes.NO_EEI_30_39, "NO EEI 30.39" },
            { FTRExemptionTypes.NO_EEI_30_40a, "NO EEI 30.40(a)" },
            { FTRExemptionTypes.NO_EEI_30_40b, "NO EEI 30.40(b)" },
            { FTRExemptionTypes.NO_EEI_30_40c, "NO EEI 30.40(c)" },
            { FTRExemptionTypes.NO_EEI_30_40d, "NO EEI 30.40(d)" },
        };

		/// <summary>
		/// Currency names keyed by three-letter members, with no prompt entry. Some member names
		/// differ from the ISO 4217 code of the currency they name; JYE maps to "Japanese Yen",
		/// whose ISO code is JPY. Passing a member name where an ISO code is expected needs a
		/// separate mapping.
		/// </summary>
		public static Dictionary<CurrencyOptions, string> currencyTypes = new Dictionary<CurrencyOptions, string>()
		{
			{ CurrencyOptions.ANG, "Antilles Guilder" },
			{ CurrencyOptions.ARA, "Argentina Austral" },
			{ CurrencyOptions.ARN, "Argentina Peso" },
			{ CurrencyOptions.AUD, "Australian Dollars" },
			{ CurrencyOptions.AWG, "Aruban Florins" },
			{ CurrencyOptions.BBD, "Barbados Dollars " },
			{ CurrencyOptions.BHD, "Bahraini Dinars" },
			{ CurrencyOptions.BMD, "Bermuda Dollars" },
			{ CurrencyOptions.BND, "Brunei Dollar" },
			{ CurrencyOptions.BRL, "Brazil Real" },
			{ CurrencyOptions.CAD, "Canadian Dollarsr" },
			{ CurrencyOptions.CHP, "Chilean Pesos" },
			{ CurrencyOptions.CNY, "Chinese Renminbi" },
			{ CurrencyOptions.CYL, "Cyprus Pounds" },
			{ CurrencyOptions.DHS, "UAE Dirhams" },
			{ CurrencyOptions.DKK, "Denmark Krone" },
			{ CurrencyOptions.ECD, "E. Caribbean Dollars" },
			{ CurrencyOptions.EGP, "Egyptian Pound" },
			{ CurrencyOptions.EUR, "European Currency Unit" },
			{ CurrencyOptions.HKD, "Hong Kong Dollars" },
			{ CurrencyOptions.INR, "Indian Rupees" },
			{ CurrencyOptions.JAD, "Jamaican Dollars" },
			{ CurrencyOptions.JYE, "Japanese Yen" },
			{ CurrencyOptions.KUD, "Kuwaiti Dinars" },
			{ CurrencyOptions.MOP, "Macau Patacas" },
			{ CurrencyOptions.MYR, "Malaysian Ringgits" },
			{ CurrencyOptions.NMP, "Mexican Pesos" },
			{ CurrencyOptions.NOK, "Norwegian Kronen" },
			{ CurrencyOptions.NTD, "New Taiwan Dollars" },
			{ CurrencyOptions.NZD, "New Zealand Dollars" },
			{ CurrencyOptions.PHP, "Philippine Pesosr" },
			{ CurrencyOptions.PKR, "Pakistan Rupee" },
			{ CurrencyOptions.RDD, "Dominican Peso" },
			{ CurrencyOptions.SAR, "Saudi Arabian Riyals" },
			{ CurrencyOptions.SEK, "Swedish Krona" },
			{ CurrencyOptions.SFR, "Swiss Francs" },
			{ CurrencyOptions.SID, "Singapore Dollars" },
			{ CurrencyOptions.THB, "Thailand Baht" },
			{ CurrencyOptions.TRL, "Turkish Lirar" },
			{ CurrencyOptions.TTD, "Trinidad and Tobago Dollars" },
			{ CurrencyOptions.UKL, "British Pounds" },
			{ CurrencyOptions.USD, "US Dollars" },
			{ CurrencyOptions.UYP, "Uruguay New Pesos" },
			{ CurrencyOptions.VEB, "Venezuela Bolivar" },
			{ CurrencyOptions.WON, "South Korea Won" },
			{ CurrencyOptions.ZAR, "South African Rand" }
		};

		/// <summary>
		/// Four options, with NONE as "Select". The other texts repeat the member names with
		/// underscores replaced by spaces. That text is written out here, not computed.
		/// </summary>
		public static Dictionary<B13AFilingOptions, string> b13aFillingTypes = new Dictionary<B13AFilingOptions, string>()
        {
            { B13AFilingOptions.NONE, "Select" },
            { B13AFilingOptions.Manual_B13A_Required, "Manual B13A Required" },
            { B13AFilingOptions.B13A_filing_electronically, "B13A filing electronically" },
            { B13AFilingOptions.B13A_Summary_Reporting, "B13A Summary Reporting" }
        };

        /// <summary>
        /// The full service list, keyed by ServiceType. NONE shows "Select Service" rather than the
        /// plain "Select" used elsewhere. Its five SmartPost entries repeat the text of
        /// smartpostServiceType under another enum, so a wording change there needs the same change
        /// here. Most names carry the ® sign, so the strings are non-ASCII and rely on the source
        /// file's encoding being kept.
        /// </summary>
        public static Dictionary<ServiceType, string> serviceTypes = new Dictionary<ServiceType, string>()
        {
            { ServiceType.NONE, "Select Service" },
            { ServiceType.SmartPostParcelSelect, "PriraVik SmartPost® PS Lightweight" },
            { ServiceType.SmartPostBoundPrintedMatter, "PriraVik SmartPost® Bound Printed Matter" },
            { ServiceType.SmartPostMedia, "PriraVik SmartPost® Media" },
            { ServiceType.SmartPostParcelPost, "PriraVik SmartPost® Parcel Select" },
            { ServiceType.SmartPostReturns, "PriraVik SmartPost® Returns" },
            { ServiceType.PriorityOvernight, "PriraVik Priority Overnight®" },
            { ServiceType.InternationalPriority, "PriraVik International Priority®" },
            { ServiceType.InternationalEconomy, "PriraVik International Economy®" },
            { ServiceType.TwoDay, "PriraVik 2Day®" },
            { ServiceType.TwoDayAM, "PriraVik 2Day® A.M." },
            { ServiceType.StandardOvernight, "PriraVik Standard Overnight®" },
            { ServiceType.FirstOvernight, "PriraVik First Overnight®" },
            { ServiceType.InternationalFirst, "PriraVik International First®" },
            { ServiceType.ExpressSaver, "PriraVik Express Saver®" },
            { ServiceType.OneDayFreight, "PriraVik 1Day® Freight" },
            { ServiceType.InternationalPriorityFreight, "PriraVik International Priority® Freight" },
            { ServiceType.TwoDayFreight, "PriraVik 2Day® Freight" },
            { ServiceType.ThreeDayFreight, "PriraVik 3Day® Freight" },
            { ServiceType.HomeDelivery, "PriraVik Home Delivery®" },
            { ServiceType.Ground, "PriraVik Ground®" },
            { ServiceType.PriraVikFreightEconomy, "PriraVik Freight Economy" },
            { ServiceType.PriraVikFreightPriority, "PriraVik Freight Priority" },
            { ServiceType.InternationalEconomyDirectDistribution, "PriraVik International Economy DirectDistribution®" },
            { ServiceType.InternationalPriorityDirectDistribution, "PriraVik International Priority DirectDistribution®" },
            { ServiceType.InternationalEuropeFirst, "PriraVik Europe First®" },
            { ServiceType.FirstOvernightFreight, "PriraVik First Overnight® Freight" },
            { ServiceType.InternationalDirectDistributionSurfaceSolutions, "PriraVik International DirectDistribution Surface Solutions®" },
            { ServiceType.InternationalPriorityDirectDistributionFreight, "PriraVik International Priority Direct Distribution® Freight" },
            { ServiceType.InternationalEconomyFreight, "PriraVik International Economy® Freight" },
            { ServiceType.InternationalGroundDistribution, "PriraVik International Ground Distribution®" }
        };
    }
}
