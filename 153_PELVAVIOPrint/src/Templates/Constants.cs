/*
 * Holds every fixed string used to seed print templates: fourteen template name and description
 * pairs, the element names and values that lay out labels, consignment notes, manifests and a dry
 * ice check sheet, and the directory and suffix used when a template is saved as a file. Element
 * constants mostly come in pairs. An ELEMENTNAME identifies an element on a layout, and its
 * ELEMENTVALUE either holds literal text for a STATIC element or, for a VARIABLE element, a
 * camelCase field path such as delivery.addressLine1 or transitDepots[0].depotCode. Name prefixes
 * group elements by kind: lit for fixed text, var for data-bound text, ext for PascalCase keys,
 * cmb for lettered or numbered section titles, and box and line for drawn frames and rules, which
 * mostly have no value constant. Every member is const, so there is no run-time state and no call
 * order; each value is copied into the code that uses it when that code is compiled.
 */
namespace PELVAVIO.Print.Templates
{
    /// <summary>
    /// Static with only const members, so it is never instantiated and members are read as
    /// Constants.NAME. Being internal limits use to this assembly unless a friend assembly is
    /// granted access. Because a const is copied into each use at compile time, a changed value
    /// reaches a consumer only when that consumer is rebuilt; inside one assembly this happens
    /// together, but a friend assembly built separately would keep the old string.
    /// </summary>
    internal static class Constants
    {
        #region Label Template Names
        /// <summary>
        /// Each template has a NAME and a DESCRIPTION constant, fourteen pairs in all, and all
        /// fourteen name strings differ. The name string is what identifies a template:
        /// SAVETEMPLATE_DIRECTORY plus the name plus SAVETEMPLATE_FILENAME_SUFFIX forms the save
        /// path, so two templates with the same name would write to the same file. Code reaches
        /// this template through LAROSELABELSEED_TEMPLATENAME while the stored string is
        /// BelronoLabel, so search for both when tracing it.
        /// </summary>
        public const string LAROSELABELSEED_TEMPLATENAME = "BelronoLabel";
        /// <summary>
        /// Descriptions are free text and take no part in the save path, so rewording one leaves
        /// saved file names unchanged.
        /// </summary>
        public const string LAROSELABELSEED_TEMPLATEDESCRIPTION = "PELVAVIO Belrono/Routing label";
        public const string ADDRESSLABELSEED_TEMPLATENAME = "AddressLabel";
        public const string ADDRESSLABELSEED_TEMPLATEDESCRIPTION = "PELVAVIO Address label";
        /// <summary>
        /// The error label and error document names differ only in their second word; both must
        /// stay distinct because each becomes its own file name.
        /// </summary>
        public const string ERRORLABELSEED_TEMPLATENAME = "ErrorLabel";
        public const string ERRORLABELSEED_TEMPLATEDESCRIPTION = "Error label to be printed";
        public const string ERRORDOCUMENTSEED_TEMPLATENAME = "ErrorDocument";
        public const string ERRORDOCUMENTSEED_TEMPLATEDESCRIPTION = "Error document to be printed";
        public const string EXTENDEDSAMPLESEED_TEMPLATENAME = "ExtendedTemplateSample";
        public const string EXTENDEDSAMPLESEED_TEMPLATEDESCRIPTION = "Extended Template Sample (doc tab)";
        /// <summary>
        /// Reached through MEDPAKSEED constants, while the stored name RalriniaLabel matches the
        /// Ralrinia group of element constants further down, so search for both spellings when
        /// tracing this template.
        /// </summary>
        public const string MEDPAKSEED_TEMPLATENAME = "RalriniaLabel";
        public const string MEDPAKSEED_TEMPLATEDESCRIPTION = "PELVAVIO Ralrinia Label";
        public const string RETURNSEED_TEMPLATENAME = "ReturnLabel";
        public const string RETURNSEED_TEMPLATEDESCRIPTION = "PELVAVIO Return Label";
        public const string CONNOTESEED_TEMPLATENAME = "ConNote";
        public const string CONNOTESEED_TEMPLATEDESCRIPTION = "A Consignment Note is a Receipt of Goods";
        /// <summary>
        /// The only template name containing a space, and its description is the same string.
        /// Through the save-path rule it produces a file named "Commercial Invoice-Template.txt",
        /// space included, so any code that splits or matches file names must not treat the space
        /// as a separator.
        /// </summary>
        public const string COMMERCIALINVOICESEED_TEMPLATENAME = "Commercial Invoice";
        public const string COMMERCIALINVOICESEED_TEMPLATEDESCRIPTION = "Commercial Invoice";
        /// <summary>
        /// Paired with the Return ConNote group of element constants below, which reuses many
        /// ConNote captions and adds its own delivery, quote and instruction elements.
        /// </summary>
        public const string RETURNCONNOTESEED_TEMPLATENAME = "ReturnConNote";
        public const string RETURNCONNOTESEED_TEMPLATEDESCRIPTION = "Consignment Note for Return PELVAVIO Shipments";
        /// <summary>
        /// The summary, PDF and detailed manifest names are three separate templates; the Manifest
        /// group below holds the summary and detail title captions, each ending in " - " so a
        /// following value reads on.
        /// </summary>
        public const string SUMMARYMANIFESTSEED_TEMPLATENAME = "SummaryManifest";
        public const string SUMMARYMANIFESTSEED_TEMPLATEDESCRIPTION = "Summary Manifest for End of Day Processing";
        public const string PDFMANIFESTSEED_TEMPLATENAME = "PDFManifest";
        public const string PDFMANIFESTSEED_TEMPLATEDESCRIPTION = "PDF Manifest for End of Day Processing";
        public const string DETAILEDMANIFESTSEED_TEMPLATENAME = "DetailedManifest";
        public const string DETAILEDMANIFESTSEED_TEMPLATEDESCRIPTION = "Detailed Manifest for End of Day Processing";
        /// <summary>
        /// Its layout strings are in the ACS Dry Ice group near the end of the class.
        /// </summary>
        public const string ACSDRYICESEED_TEMPLATENAME = "ACSDryIce";
        public const string ACSDRYICESEED_TEMPLATEDESCRIPTION = "ACS Document for Dry Ice Shipments";
        #endregion

        #region Template Seeds
        #region Element Values
        /// <summary>
        /// A caption with no element name beside it. The Left Right group that follows declares its
        /// own postcode caption, "PostCode /", under litPostCode; the two strings are separate
        /// constants, so editing one does not touch the other.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_POSTALCODE = "Postal Code";
        #region Left Right Element Names and Values
        /// <summary>
        /// A STATIC pair is printed exactly as written, here "Special Instructions:" with its
        /// colon. A VARIABLE pair maps a var element to a field path, here specialInstructions, so
        /// editing a VARIABLE value changes which field is read, not any printed caption.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SPECIALINSTRUCTIONS = "litSpecialInstructions";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_SPECIALINSTRUCTIONS = "Special Instructions:";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_SPECIALINSTRUCTIONS = "varSpecialInstructions";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_SPECIALINSTRUCTIONS = "specialInstructions";
        /// <summary>
        /// This Code 128 element and barcode39 in the Barcode group both read the same top-level
        /// "barcode" path, so one field feeds two barcode elements; changing this value moves only
        /// the Code 128 one.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_BARCODE128C = "barcode128C";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_BARCODE128C = "barcode";
        /// <summary>
        /// ToolboxInfo and LMFInfo below are PascalCase, unlike the camelCase paths around them;
        /// any case-sensitive lookup must use them exactly as written.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_TOOLBOXINFO = "toolboxInfo";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_TOOLBOXINFO = "ToolboxInfo";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_LMFINFO = "lmfInfo";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_LMFINFO = "LMFInfo";
        /// <summary>
        /// One element bound to two values: the depot code and the due day of month follow as
        /// separate VALUE constants, and the shared element name is the only link between them. The
        /// same one-name, two-value shape recurs for delivery town and postcode, sender town and
        /// postcode, piece number and total pieces, and market and transport display.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_DESTDEPOTCODEDUEDAYOFMONTH = "destDepotCodeDueDayOfMonth";
        /// <summary>
        /// Dotted paths reach into a nested object: destinationDepot.depotCode reads depotCode from
        /// destinationDepot, the same way originDepot.depotCode does further down.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_DESTDEPOTCODE = "destinationDepot.depotCode";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_DESTDEPOTDUEDAYPFMONTH = "destinationDepot.dueDayOfMonth";
        /// <summary>
        /// "Dest" and "Depot" are two separate literal elements rather than one caption, so each
        /// can be placed and edited on its own.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DEST = "litDest";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_DEST = "Dest";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DEPOT = "litDepot";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_DEPOT = "Depot";
        /// <summary>
        /// A box name with no VALUE partner, like the other box and line names; such names only
        /// identify a drawn element.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_BOX_CLUSTERCODE = "boxClusterCode";
        /// <summary>
        /// Ends in " /", so when printed directly before the "Cluster Code" caption declared next
        /// it reads "PostCode / Cluster Code".
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_POSTCODE = "litPostCode";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_POSTCODE = "PostCode /";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_CLUSTERCODE = "litClusterCode";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_CLUSTERCODE = "Cluster Code";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_CLUSTERCODE = "varClusterCode";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_CLUSTERCODE = "clusterCode";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SORT = "litSort";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_SORT = "Sort";
        /// <summary>
        /// The sort element reads sortLocationCode, while sortSplitText further down is a separate
        /// path with its own element.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_SORTLOCATIONCODE = "varSortLocationCode";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_SORTLOCATIONCODE = "sortLocationCode";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_ROUTING = "litRouting";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_ROUTING = "Routing";
        /// <summary>
        /// Four fixed transit slots read indexes 0 to 3 of the transitDepots list, each taking
        /// depotCode from that entry. Only these four indexes have element constants, so showing a
        /// fifth transit depot needs a new name and path pair in the same pattern,
        /// transitDepots[4].depotCode.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_TRANSITDEPOT0 = "varTransitDepot0";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_TRANSITDEPOT0 = "transitDepots[0].depotCode";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_TRANSITDEPOT1 = "varTransitDepot1";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_TRANSITDEPOT1 = "transitDepots[1].depotCode";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_TRANSITDEPOT2 = "varTransitDepot2";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_TRANSITDEPOT2 = "transitDepots[2].depotCode";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_TRANSITDEPOT3 = "varTransitDepot3";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_TRANSITDEPOT3 = "transitDepots[3].depotCode";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DELIVERY = "litDelivery";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_DELIVERY = "Delivery";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_DELIVERYNAME = "varDeliveryName";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_DELIVERYNAME = "delivery.name";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_DELIVERYADDRESS1 = "varDeliveryAddress1";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_DELIVERYADDRESS1 = "delivery.addressLine1";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_DELIVERYADDRESS2 = "varDeliveryAddress2";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_DELIVERYADDRESS2 = "delivery.addressLine2";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_DELIVERYADDRESS3 = "varDeliveryAddress3";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_DELIVERYADDRESS3 = "delivery.addressLine3";
        /// <summary>
        /// One element carries two delivery fields, delivery.town and delivery.postcode, declared
        /// as the two VALUE constants that follow.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_DELIVERYTOWNPOSTCODE = "varDeliveryTownPostcode";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_DELIVERYTOWN = "delivery.town";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_DELIVERYPOSTCODE = "delivery.postcode";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_DELIVERYCOUNTRY = "varDeliveryCountry";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_DELIVERYCOUNTRY = "delivery.country";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SENDER = "litSender";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_SENDER = "Sender";
        /// <summary>
        /// Sender paths mirror the delivery ones field for field (name, addressLine1, addressLine2,
        /// town, postcode, country), so a change to one side's path naming normally needs the same
        /// change on the other.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_SENDERNAME = "varSenderName";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_SENDERNAME = "sender.name";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_SENDERADDRESS1 = "varSenderAddress1";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_SENDERADDRESS1 = "sender.addressLine1";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_SENDERADDRESS2 = "varSenderAddress2";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_SENDERADDRESS2 = "sender.addressLine2";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_SENDERTOWNPOSTCODE = "varSenderTownPostcode";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_SENDERTOWN = "sender.town";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_SENDERPOSTCODE = "sender.postcode";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_SENDERCOUNTRY = "varSenderCountry";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_SENDERCOUNTRY = "sender.country";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_ORIGIN = "litOrigin";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_ORIGIN = "Origin";
        /// <summary>
        /// Origin uses the same depotCode field as the destination and transit paths, read from
        /// originDepot.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_ORIGINDEPOT = "varOriginDepot";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_ORIGINDEPOT = "originDepot.depotCode";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_PICKUPDATE = "litPickupDate";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_PICKUPDATE = "Pickup Date";
        /// <summary>
        /// The element and caption speak of a pickup date, but the field read is collectionDate;
        /// renaming the element or caption leaves the field unchanged, since only this value
        /// chooses it.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_PICKUPDATE = "varPickupDate";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_PICKUPDATE = "collectionDate";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_REFERENCE = "litReference";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_REFERENCE = "Customer Reference";
        /// <summary>
        /// varReference reads pieceReference, a different path from customerReference declared in
        /// the Investigator group; the two elements show different fields even though both sit
        /// under reference captions.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_REFERENCE = "varReference";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_REFERENCE = "pieceReference";
        /// <summary>
        /// The caption covers account number and country, which come from two separate paths,
        /// accountNumber and accountCountry, each with its own element.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_ACCOUNTNUMBER = "litAccountNumber";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_ACCOUNTNUMBER = "S/R Account No.";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_ACCOUNTNUMBER = "varAccountNumber";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_ACCOUNTNUMBER = "accountNumber";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_ACCOUNTCOUNTRY = "varAccountCountry";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_ACCOUNTCOUNTRY = "accountCountry";
        public const string TEMPLATESEED_ELEMENTNAME_BOX_SERVICEOPTIONS = "boxServiceOptions";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SERVICE = "litService";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_SERVICE = "Service";
        /// <summary>
        /// The Service element reads the "product" path, so the printed service is whatever that
        /// field holds.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_SERVICE = "varService";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_SERVICE = "product";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_OPTION = "litOption";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_OPTION = "Option";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_OPTION = "varOption";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_OPTION = "option";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_CONSIGNMENT = "litConsignment";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_CONSIGNMENT = "Con No.";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_CONSIGNMENT = "varConsignment";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_CONSIGNMENT = "consignmentNumber";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_PIECE = "litPiece";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_PIECE = "Piece";
        /// <summary>
        /// One element shows two fields, pieceNumber and totalNumberOfPieces, declared as the two
        /// values that follow, for a piece-of-total display.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_PIECETOTALPIECES = "varPieceTotalPieces";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_PIECE = "pieceNumber";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_TOTALPIECES = "totalNumberOfPieces";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_WEIGHT = "litWeight";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_WEIGHT = "Weight";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_WEIGHT = "varWeight";
        /// <summary>
        /// weightDisplay is a separate path from totalWeight in the Ralrinia group; only
        /// totalWeight has a unit suffix constant, " kgs", declared beside it.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_WEIGHT = "weightDisplay";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_PELVAVIO = "litPELVAVIO";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_PELVAVIO = "PELVAVIO";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_LOGOTNT = "logoPELVAVIO";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_LOGOTNT = "TNTZPLIM.GRF";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_SORTSPLITTEXT = "varSortSplitText";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_SORTSPLITTEXT = "sortSplitText";
        /// <summary>
        /// One element joined to two paths, marketDisplay and transportDisplay, declared next.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_MARKETDISPLAYTRANSPORTDISPLAY = "varMarketDisplayTransportDisplay";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_MARKETDISPLAY = "marketDisplay";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_TRANSPORTDISPLAY = "transportDisplay";
        /// <summary>
        /// The x-ray and free circulation elements each read a path ending in Display, the same
        /// naming form as marketDisplay and transportDisplay.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_XRAYDISPLAY = "varXrayDisplay";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_XRAYDISPLAY = "xrayDisplay";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_FREECIRCULATIONDISPLAY = "varFreeCirculationDisplay";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_FREECIRCULATIONDISPLAY = "freeCirculationDisplay";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_HAZARDOUS = "varHazardous";
        /// <summary>
        /// This value is upper case, unlike the camelCase paths around it, and has the same text as
        /// ELEMENTVALUE_HAZARDOUS in the "not string" group; they are separate constants, so
        /// changing one leaves the other as it was.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_HAZARDOUS = "HAZARDOUS";
        /// <summary>
        /// Rule names here run line1H to line8H and line1v to line3V; the Ralrinia, ConNote and ACS
        /// groups continue the numbering with line4V, line9H, line10H, line5V and line6V, so a new
        /// rule should take a number not yet used.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_LINE_1H = "line1H";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_2H = "line2H";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_1V = "line1v";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_3H = "line3H";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_4H = "line4H";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_5H = "line5H";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_6H = "line6H";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_7H = "line7H";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_8H = "line8H";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_2V = "line2V";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_3V = "line3V";
        #endregion
        #region Investigator
        /// <summary>
        /// The receipt's "COPY" caption has the same text as TEMPLATESEED_ELEMENTVALUE_STATIC_COPY
        /// in the ConNote group under a different element name, litCopy; the two strings are edited
        /// separately.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RECEIPTCOPY = "litReceiptCopy";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RECEIPTCOPY = "COPY";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RECEIPTSHIPPER = "litReceiptShipper";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RECEIPTSHIPPER = "SHIPPERS";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RECEIPTFROM = "litReceiptFrom";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RECEIPTFROM = "From:";
        /// <summary>
        /// From, consignment number and to on the receipt each have a literal caption and a var
        /// element, keeping the lit and var split used everywhere else.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_RECEIPTFROM = "varReceiptFrom";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RECEIPTCONNUMBER = "litReceiptConNumber";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RECEIPTCONNUMBER = "Consignment Note Number:";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_RECEIPTCONNUMBER = "varReceiptConNumber";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RECEIPTTO = "litReceiptTo";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RECEIPTTO = "To:";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_RECEIPTTO = "varReceiptTo";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RECEIPTCUSTOMERREF = "litReceiptCustomerRef";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_RECEIPTCUSTOMERREF = "varReceiptCustomerRef";
        /// <summary>
        /// The customer reference path used by the receipt and Ralrinia layouts.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_CUSTOMERREF = "customerReference";
        /// <summary>
        /// The receipt title is a separate literal from the template name and description, so it
        /// can change without affecting the saved file name.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RECEIPT = "litReceipt";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RECEIPT = "Investigator Receipt";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_COLLECTEDBY = "litCollectedBy";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_COLLECTEDBY = "Collected by PELVAVIO (Signature)";
        /// <summary>
        /// Date, Time and Sender Signature here carry no colon; the courier copy in the Ralrinia
        /// group declares colon-ended forms of the same words as separate constants.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DATE = "litDate";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_DATE = "Date";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_TIME = "litTime";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_TIME = "Time";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SENDERSIGNATURE = "litSenderSignature";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_SENDERSIGNATURE = "Sender Signature";
        /// <summary>
        /// The receipt has only two horizontal rules, kept in their own lineReceipt names so they
        /// never clash with the main line1H to line8H set.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_LINE_RECEIPT_1H = "lineReceipt1H";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_RECEIPT_2H = "lineReceipt2H";
        #endregion
        #region Ralrinia
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_RETURNREGIONNAME = "varReturnLabelRegion";
        /// <summary>
        /// The region value. Other Ralrinia names point at this region.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_REGIONNAME = "RalriNiaAirwayBill";
        /// <summary>
        /// The return part of the label starts with this instruction caption, followed by the terms
        /// paragraph and the four frame lines.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RETURNAWB = "litReturnAWB";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RETURNAWB = "RETURN AWB LABEL TO STICK ON SHIPMENT";
        /// <summary>
        /// Five literals make up one terms paragraph, each ending mid-sentence, so the split points
        /// are part of the text: rewording means editing the five together and keeping their order.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RETURNTERMS1 = "litTerms1";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RETURNTERMS1 = "Carriage of this consignment is subject to our";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RETURNTERMS2 = "litTerms2";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RETURNTERMS2 = "standard Terms & Conditions of carriage, a";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RETURNTERMS3 = "litTerms3";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RETURNTERMS3 = "copy of which has been provided to you.  They";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RETURNTERMS4 = "litTerms4";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RETURNTERMS4 = "limit our liability in accordance with the";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RETURNTERMS5 = "litTerms5";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RETURNTERMS5 = "Warsaw Convention 1929 and the CMR 1956.";
        /// <summary>
        /// Left, middle, right and bottom lines frame the return region; the courier region uses
        /// the same four-sided pattern plus an extra 1H rule.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_LINE_RETURN_LEFT = "lineReturnLabelLeft";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_RETURN_MIDDLE = "lineReturnLabelMiddle";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_RETURN_RIGHT = "lineReturnLabelRight";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_RETURN_BOTTOM = "lineReturnLabelBottom";
        /// <summary>
        /// The courier-copy region of the Ralrinia label.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_COURIERREGIONNAME = "varCourierLabelRegion";
        /// <summary>
        /// The courier copy is set apart by two literal captions, the copy heading and the
        /// do-not-attach warning, each under its own element name.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_COURIERCOPY = "litCourierCopy";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_COURIERCOPY = "PELVAVIO DATA ENTRY COPY FOR PELVAVIO COURIER";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_COURIERDONOTATTACH = "litCourierDoNotAtttach";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_COURIERDONOTATTACH = "DO NOT ATTACH TO SHIPMENT";
        /// <summary>
        /// A value with no element name of its own, the colon-ended form of the Investigator
        /// "Sender Signature" caption; Date: and Time: below pair the same way with the
        /// Investigator Date and Time captions.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_COURIERSENDERSIGNATURE = "Sender Signature:";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_COURIERDATE = "Date:";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_COURIERRECEIVEDBY = "litReceivedBy";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_COURIERRECEIVEDBY = "Received by PELVAVIO";
        /// <summary>
        /// Same text, "Name:", as TEMPLATESEED_ELEMENTVALUE_STATIC_NAME in the collection block;
        /// they are separate constants, so each can change alone.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RECEIVEDNAME = "litReceivedName";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RECEIVEDNAME = "Name:";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_COURIERTIME = "Time:";
        /// <summary>
        /// The dutiables block is four caption lines, then currency and value pairs; only the third
        /// line has a data value.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DUTIABLES1 = "litDutiables1";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_DUTIABLES1 = "Dutiable Shipment Details";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DUTIABLES2 = "litDutiables2";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_DUTIABLES2 = "(complete where appropriate)";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DUTIABLES3 = "litDutiables3";
        /// <summary>
        /// Ends in three spaces, which leave a gap before anything placed right after it on the
        /// same line, such as the deliveryContact.taxID value declared next.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_DUTIABLES3 = "Receivers VAT/TVA/BTW/MWST No.   ";
        /// <summary>
        /// Reads taxID from deliveryContact, the same object the To block uses for contact name and
        /// telephone number.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_DUTIABLES3 = "deliveryContact.taxID";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DUTIABLES4 = "litDutiables4";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_DUTIABLES4 = "Invoice Value of dutiable";
        /// <summary>
        /// Currency and customs value each use the lit and var pattern, with currency and
        /// customsValue as the paths.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DUTIABLESCURRENCY = "litDutiablesCurrency";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_CURRENCY = "Currency:";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_DUTIABLESCURRENCY = "varDutiablesCurrency";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_CURRENCY = "currency";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DUTIABLESCUSTOMSVALUE = "litDutiablesValue";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_CUSTOMSVALUE = "Value:";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_DUTIABLESCUSTOMSVALUE = "varDutiablesValue";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_CUSTOMSVALUE = "customsValue";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_COURIER_LEFT = "lineCourierLabelLeft";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_COURIER_MIDDLE = "lineCourierLabelMiddle";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_COURIER_RIGHT = "lineCourierLabelRight";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_COURIER_1H = "lineCourierLabel1H";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_COURIER_BOTTOM = "lineCourierLabelBottom";
        /// <summary>
        /// The Region names give the currency, value, insurance and Saturday delivery elements
        /// identifiers distinct from the Dutiables ones, so the two sets never share an element
        /// name.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_REGIONCURRENCY = "litRegionCurrency";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_REGIONCURRENCY = "varRegionCurrency";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_REGIONCUSTOMSVALUE = "litRegionValue";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_REGIONCUSTOMSVALUE = "varRegionValue";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_REGIONINSURANCE = "litRegionInsurance";
        /// <summary>
        /// Insurance and Saturday delivery are the only Region elements with their own captions and
        /// paths in this block: Insurance: with insurance, and Saturday Delivery with
        /// saturdayDelivery.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_INSURANCE = "Insurance:";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_REGIONINSURANCE = "varRegionInsurance";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_INSURANCE = "insurance";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_REGIONSATDEV = "litRegionSaturdayDelivery";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_SATDEV = "Saturday Delivery";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_REGIONSATDEV = "varRegionSaturdayDelivery";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_SATDEV = "saturdayDelivery";
        /// <summary>
        /// Four lines, top, left, right and bottom, draw the frame around the Saturday delivery
        /// element.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_LINE_SATDEV_TOP = "lineSatDevTop";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_SATDEV_LEFT = "lineSatDevLeft";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_SATDEV_RIGHT = "lineSatDevRight";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_SATDEV_BOTTOM = "lineSatDevBottom";
        /// <summary>
        /// A longer caption than "Special Instructions:" in the Left Right group; both exist as
        /// separate constants, so each layout keeps its own wording.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_SPECINSTRUCTIONS = "Special Delivery Instructions:";
        /// <summary>
        /// Instructions are split into numbered path slots, instructionsLine1 to instructionsLine4
        /// here, with a fifth slot declared in the Manifest group; the single specialInstructions
        /// path in the Left Right group is a different field.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_SPECINSTRUCTIONS1 = "varSpecialInstructions1";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_SPECINSTRUCTIONS1 = "instructionsLine1";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_SPECINSTRUCTIONS2 = "varSpecialInstructions2";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_SPECINSTRUCTIONS2 = "instructionsLine2";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_SPECINSTRUCTIONS3 = "varSpecialInstructions3";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_SPECINSTRUCTIONS3 = "instructionsLine3";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_SPECINSTRUCTIONS4 = "varSpecialInstructions4";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_SPECINSTRUCTIONS4 = "instructionsLine4";
        /// <summary>
        /// The goods description has two article lines, articleLine1 and articleLine2, under one
        /// caption.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_GOODSDESCRIPTION = "litDescriptionOfGoods";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_GOODSDESCRIPTION = "Description of Goods:";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_ARTICLE1 = "varArticle1";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_ARTICLE1 = "articleLine1";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_ARTICLE2 = "varArticle2";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_ARTICLE2 = "articleLine2";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_NUMBEROFPIECES = "litNumberOfPieces";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_NUMBEROFPIECES = "Number of Pieces:";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_NUMBEROFPIECES = "varNumberOfPieces";
        /// <summary>
        /// Volume and weight each combine a caption, a var element with a path, and a unit suffix
        /// constant.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_TOTALVOLUME = "litTotalVolume";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_TOTALVOLUME = "Total Volume:";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_TOTALVOLUME = "varTotalVolume";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_TOTALVOLUME = "totalVolume";
        /// <summary>
        /// Starts with a space so it can be appended straight after the number: "0.25" plus " m3"
        /// gives "0.25 m3".
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_TOTALVOLUMESUFFIX = " m3";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_TOTALWEIGHT = "Total Weight:";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_TOTALWEIGHT = "varTotalWeight";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_TOTALWEIGHT = "totalWeight";
        /// <summary>
        /// Also starts with a space: "12" plus " kgs" gives "12 kgs". The ConNote captions for the
        /// same totals are separate constants further down.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_TOTALWEIGHTSUFFIX = " kgs";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_CUSTOMERREFERENCE = "Customer Ref:";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_BARCODEPDF417 = "barcodePDF417";
        /// <summary>
        /// Reads the barcode from inside the ralrinia object, not the top-level "barcode" field used
        /// by the routing-label barcodes.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_BARCODEPDF417 = "ralrinia.barcode";
        /// <summary>
        /// A path with no element name declared beside it; it reads productID, which differs from
        /// the "product" path used by the Service element.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_PRODUCTID = "productID";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_INVOICEOFTERMS = "litInvoiceTerms";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_INVOICEOFTERMS = "Invoice Terms:";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_INVOICEOFTERMS = "varInvoiceTerms";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_INVOICEOFTERMS = "invoiceTerms";
        /// <summary>
        /// The airway bill title caption sits apart from the region value RalriNiaAirwayBill; the
        /// two strings serve different roles and are not interchangeable.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_AWB = "litAirwayBill";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_AWB = "AIR WAYBILL";
        /// <summary>
        /// The collection block follows a fixed order: title, rule, name, address lines, city,
        /// province, country and zip, contact, phone. Captions such as City, Province:,
        /// Country/Zip:, Contact: and Tel No: are declared once with generic names, and the To
        /// block below declares element names only for the same rows, so a caption edit here shows
        /// on any layout that uses these generic values.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_FROM = "litFrom";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_FROM = "From (Collection Address)";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_COLLECTION = "lineCollection";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_COLLECTIONNAME = "litCollectionName";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_NAME = "Name:";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_COLLECTIONADDRESS = "litCollectionAddress";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_COLLECTIONADDRESS = "Collection Address:";
        /// <summary>
        /// Adds the third sender address line, which the Left Right group has no element for.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_SENDERADDRESS3 = "varSenderAddress3";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_SENDERADDRESS3 = "sender.addressLine3";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SENDERCITY = "litFromCity";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_CITY = "City";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_SENDERCITY = "varSenderCity";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SENDERPROVINCE = "litSenderProvince";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_PROVINCE = "Province:";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_SENDERPROVINCE = "varSenderProvince";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_SENDERPROVINCE = "sender.province";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SENDERCOUNTRYZIPCODE = "litSenderCountryZipCode";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_COUNTRYZIPCODE = "Country/Zip:";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_SENDERCOUNTRYZIPCODE = "varSenderCountryZipCode";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SENDERCONTACT = "litSenderContactName";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_CONTACT = "Contact:";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_SENDERCONTACT = "varSenderContactName";
        /// <summary>
        /// Sender contact details come from senderContact, a separate object from sender, which
        /// holds the address.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_SENDERCONTACT = "senderContact.name";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SENDERPHONE = "litSenderPhone";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_PHONE = "Tel No:";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_SENDERPHONE = "varSenderPhone";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_SENDERPHONE = "senderContact.telephoneNumber";
        /// <summary>
        /// The To block mirrors the collection block row for row under To and Receiver names,
        /// reading delivery and deliveryContact paths where the collection block reads sender and
        /// senderContact.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_TO = "litTo";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_TO = "To (Receiver Address)";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_RECEIVER = "lineReceiver";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RECEIVERNAME = "litReceiverName";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RECEIVERADDRESS = "litReceiverAddress";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RECEIVERADDRESS = "Receiver Address:";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_TOCITY = "litToCity";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_TOCITY = "varToCity";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_TOPROVINCE = "litToProvince";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_TOPROVINCE = "varToProvince";
        /// <summary>
        /// The receiver province path; together with sender.province it is the only province path
        /// in the class.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_TOPROVINCE = "delivery.province";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_TOCOUNTRYZIPCODE = "litToCountryZipCode";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_TOCOUNTRYZIPCODE = "varToCountryZipCode";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_TOCONTACT = "litToContactName";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_TOCONTACT = "varToContactName";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_TOCONTACT = "deliveryContact.name";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_TOPHONE = "litToPhone";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_TOPHONE = "varToPhone";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_TOPHONE = "deliveryContact.telephoneNumber";
        /// <summary>
        /// These three rule names continue the line numbering started in the Left Right group.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_LINE4V = "line4V";
        public const string TEMPLATESEED_ELEMENTNAME_LINE9H = "line9H";
        public const string TEMPLATESEED_ELEMENTNAME_LINE10H = "line10H";
        #endregion
        #endregion
        #endregion

        #region ConNote
        /// <summary>
        /// Generic ConNote captions with a colon and no space before it; the CONNOTE-suffixed
        /// captions further down put a space before the colon instead.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_ADDRESS = "Address:";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_LOCATIONZIPCODE = "Location/Zip:";
        #region ConNote
        /// <summary>
        /// Invoice value is a title and then currency and value rows, each with a lit caption and a
        /// var element.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_INVOICEVALUETITLE = "litInvoiceValueTitle";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_INVOICEVALUETITLE = "Invoice Value of Dutiables";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_INVOICECURRENCY = "litInvoiceCurrency";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_INVOICECURRENCY = "Currency :";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_INVOICECURRENCY = "varInvoiceCurrency";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_INVOICEVALUE = "litInvoiceValue";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_INVOICEVALUE = "Value :";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_INVOICEVALUE = "varInvoiceValue";
        /// <summary>
        /// Two short literals that print on their own, each under its own element.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_CUSTOMS = "litCustoms";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_CUSTOMS = "CUSTOM'S";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RECEIVERS = "litReceivers";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RECEIVERS = "RECEIVER'S";
        /// <summary>
        /// Section titles use the cmb prefix and carry a leading letter or number in their text: 1
        /// to 4 (collection, receiver, goods, services) and A to E (delivery, dutiables,
        /// instructions, reference, invoice receiver). The A title sits in the Return ConNote
        /// group; adding a section means choosing the next free letter or number by hand, since the
        /// text alone holds the order.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_INVOICERECEIVERTITLE = "cmbInvoiceReceiver";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_INVOICERECEIVERTITLE = "E.  Invoice Receiver (Receiver's Account Number)";
        /// <summary>
        /// An extended element whose value, ReceiverAccount, is a PascalCase key rather than a
        /// camelCase field path.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_EXTENDED_RECEIVERACCOUNT = "extReceiverAccountNumber";
        public const string TEMPLATESEED_ELEMENTVALUE_EXTENDED_RECEIVERACCOUNT = "ReceiverAccount";
        /// <summary>
        /// Two boxes, each drawn from two horizontal and two vertical lines.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_LINE_BOX1_1H = "lineBox1_1H";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_BOX1_2H = "lineBox1_2H";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_BOX1_1V = "lineBox1_1V";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_BOX1_2V = "lineBox1_2V";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_BOX2_1H = "lineBox2_1H";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_BOX2_2H = "lineBox2_2H";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_BOX2_1V = "lineBox2_1V";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_BOX2_2V = "lineBox2_2V";
        /// <summary>
        /// The same identifier and wording as the Ralrinia "litReceivedBy" constants.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RECEIVEDBY = "litReceivedBy";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RECEIVEDBY = "Received by PELVAVIO";
        /// <summary>
        /// Name and date-time rows are fill-in blanks; the underscores are printed as part of the
        /// text, so their count sets the blank width.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_BYNAME = "litByName";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_BYNAME = "by (Name) :";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DATETIME = "litDateTime";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_DATETIME = "Date : ____/____/____    Time : ____:____";
        /// <summary>
        /// "COPY" and the keep-for-reference note mark the copy printed for the sender.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_COPY = "litCopy";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_COPY = "COPY";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_KEEP = "litKeep";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_KEEP = "Please Keep For Reference";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_INSTRUCTIONSTITLE = "cmbInstructions";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_INSTRUCTIONSTITLE = "C.  Special Delivery Instructions";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_REFERENCETITLE = "cmbReference";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_REFERENCETITLE = "D.  Customer Reference";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DETAILSTITLE = "cmbShipmentDetails";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_DETAILSTITLE = "B.  Dutiable Shipment Details";
        /// <summary>
        /// Same wording as the Ralrinia VAT caption, but with " :" at the end instead of trailing
        /// spaces; the two are separate constants.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_TAXID = "litTaxID";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_TAXID = "Receivers VAT/TVA/BTW/MWST No. :";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_TAXID = "varTaxID";
        /// <summary>
        /// Five option slots, varOption1 to varOption5, each an element name only; the services
        /// title carries section number 4.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SERVICESTITLE = "cmbServices";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_SERVICESTITLE = "4.  Services";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_OPTIONS = "Options :";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_OPTION1 = "varOption1";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_OPTION2 = "varOption2";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_OPTION3 = "varOption3";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_OPTION4 = "varOption4";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_OPTION5 = "varOption5";
        /// <summary>
        /// DangerousGoods and Payer are extended keys; the Manifest group has separate var elements
        /// for the payer and dangerous goods descriptions.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_EXTENDED_DANGEROUSGOODS = "extDangerousGoods";
        public const string TEMPLATESEED_ELEMENTVALUE_EXTENDED_DANGEROUSGOODS = "DangerousGoods";
        public const string TEMPLATESEED_ELEMENTNAME_EXTENDED_PAYER = "extPayer";
        public const string TEMPLATESEED_ELEMENTVALUE_EXTENDED_PAYER = "Payer";
        /// <summary>
        /// Insurance currency and value follow the same caption and var pattern as invoice currency
        /// and value; "Value :" here has the same text as the invoice value caption but is a
        /// separate constant.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_INSURANCECURRENCY = "litInsuranceCurrency";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_INSURANCECURRENCY = "Insurance Currency :";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_INSURANCECURRENCY = "varInsuranceCurrency";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_INSURANCEVALUE = "litInsuranceValue";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_VALUE = "Value :";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_INSURANCEVALUE = "varInsuranceValue";
        /// <summary>
        /// Signature and date captions with no element names of their own; the signature caption
        /// includes its own underscore blank.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_SENDERSSIGNATURE = "Sender's Signature :   _____________________________";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_SIGNATUREDATE = "Date :";
        /// <summary>
        /// Four literals make up the liability paragraph. The sentence begun in LIABILITY2 finishes
        /// in LIABILITY3, so the two must stay together and in order.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_LIABILITY1 = "litLiability1";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_LIABILITY1 = "PELVAVIO'S LIABILITY FOR LOSS, DAMAGE AND DELAY IS LIMITED BY THE CMR CONVENTION OR THE WARSAW CONVENTION, WHICHEVER IS APPLICABLE.";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_LIABILITY2 = "litLiability2";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_LIABILITY2 = "THE SENDER AGREES THAT THE GENERAL CONDITIONS, ACCESSIBLE VIA HTTPS://WWW.CARRIER.EXAMPLE/EXPRESS/EN_GB/SITE/TERMS-CONDITIONS.HTML,";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_LIABILITY3 = "litLiability3";
        /// <summary>
        /// The leading space keeps a word gap if this text is joined straight after LIABILITY2,
        /// which ends in a comma.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_LIABILITY3 = " ARE ACCEPTABLE AND GOVERN THIS CONTRACT.";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_LIABILITY4 = "litLiability4";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_LIABILITY4 = "IF NO SERVICE OR BILLING OPTION IS SELECTED THEN THE FASTEST AVAILABLE SERVICE WILL BE CHARGED TO THE SENDER.";
        /// <summary>
        /// The goods section, numbered 3, holds a general description, a harmonized code, total
        /// packages, weight and volume.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_GOODSTITLE = "cmbGoods";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_GOODSTITLE = "3.  Goods";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_GENERALDESCRIPTION = "General Description :";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_DESCRIPTIONOFGOODS = "varDescriptionOfGoods";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_HARMONIZEDCODE = "litHarmonizedCode";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_HARMONIZEDCODE = "Harmonized Tariff Code :";
        /// <summary>
        /// HarmonizedCode is an extended key, so the tariff code comes through the same keyed route
        /// as ReceiverAccount, DangerousGoods and Payer.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_EXTENDED_HARMONIZEDCODE = "extHarmonizedCode";
        public const string TEMPLATESEED_ELEMENTVALUE_EXTENDED_HARMONIZEDCODE = "HarmonizedCode";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_TOTALPACKAGES = "litTotalPackages";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_TOTALPACKAGES = "Total Packages :";
        /// <summary>
        /// The CONNOTE-suffixed captions put a space before the colon, unlike the Ralrinia captions
        /// for the same totals, and are separate constants so each layout keeps its own spacing.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_TOTALWEIGHTCONNOTE = "Total Weight :";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_TOTALVOLUMECONNOTE = "Total Volume :";
        /// <summary>
        /// Receiver rows, section 2, use the CONNOTE captions with lit and var names made for this
        /// note.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RECEIVERADDRESSTITLE = "cmbReceiverAddress";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RECEIVERADDRESSTITLE = "2.  To (Receiver Address)";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_NAMECONNOTE = "Name :";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_ADDRESSCONNOTE = "Address :";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_CITYCONNOTE = "City :";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RECEIVERPOSTCODE = "litReceiverPostCode";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_POSTCODECONNOTE = "Postal/Zip Code :";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_RECEIVERPOSTCODE = "varReceiverPostCode";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_PROVINCECONNOTE = "Province :";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RECEIVERCOUNTRY = "litReceiverCountry";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_LOCATIONCONNOTE = "Location :";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_RECEIVERCOUNTRY = "varReceiverCountry";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_CONTACTNAMECONNOTE = "Contact Name :";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_PHONECONNOTE = "Tel No :";
        /// <summary>
        /// Collection rows, section 1, add the sender account number to the address rows used
        /// elsewhere.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_COLLECTIONADDRESSTITLE = "cmbCollectionAddress";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_COLLECTIONADDRESSTITLE = "1.  From (Collection Address)";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SENDERACCOUNT = "litSenderAccount";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_SENDERACCOUNTNO = "Sender's Account No :";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_SENDERACCOUNT = "varSenderAccount";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SENDERPOSTCODE = "litSenderPostCode";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_SENDERPOSTCODE = "varSenderPostCode";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SENDERCOUNTRY = "litSenderCountry";
        public const string TEMPLATESEED_ELEMENTNAME_LINE5V = "line5V";
        #endregion

        #region Return ConNote
        /// <summary>
        /// The quote text is two literals around a var element repeating the consignment number.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_QUOTE1 = "litQuote1";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_QUOTE1 = "Please quote this Number";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_QUOTE2 = "litQuote2";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_QUOTE2 = "if you have an enquiry.";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_QUOTECONNUMBER = "varQuoteConNumber";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_RECEIVERNAME = "varReceiverName";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_RECEIVERADDRESS1 = "varReceiverAddress1";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_RECEIVERADDRESS2AND3 = "varReceiverAddress2And3";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RECEIVERCITY = "litReceiverCity";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_RECEIVERCITY = "varReceiverCity";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RECEIVERPROVINCE = "litReceiverProvince";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_RECEIVERPROVINCE = "varReceiverProvince";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RECEIVERCONTACTNAME = "litReceiverContactName";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_RECEIVERCONTACTNAME = "varReceiverContactName";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RECEIVERPHONE = "litReceiverPhone";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_RECEIVERPHONE = "varReceiverPhone";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DELIVERYADDRESSTITLE = "cmbDeliveryAddress";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_DELIVERYADDRESSTITLE = "A.  Delivery Address";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DELIVERYADDRESS = "litDeliveryAddress";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_DELIVERYADDRESS2AND3 = "varDeliveryAddress2And3";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DELIVERYCITY = "litDeliveryCity";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_DELIVERYCITY = "varDeliveryCity";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DELIVERYPROVINCE = "litDeliveryProvince";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_DELIVERYPROVINCE = "varDeliveryProvince";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DELIVERYCOUNTRY = "litDeliveryCountry";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DELIVERYCONTACTNAME = "litDeliveryContactName";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_DELIVERYCONTACTNAME = "varDeliveryContactName";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DELIVERYPHONE = "litDeliveryPhone";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_DELIVERYPHONE = "varDeliveryPhone";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DELIVERYNAME = "litDeliveryName";
        /// <summary>
        /// Signature and date on one line, with both underscore blanks inside the same literal.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SENDERSIGNATUREANDDATE = "litSenderSignatureAndDate";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_SENDERSSIGNATUREANDDATE = "Sender's Signature :   _____________________________  Date :  ________________";
        /// <summary>
        /// Two long literals form one liability paragraph, with the sentence carried across the
        /// break, so they must stay in order.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RETURNLIABILITY1 = "LIABILITY FOR LOSS, DAMAGE, AND DELAY IS LIMITED BY THE CMR CONVENTION OR THE WARSAW CONVENTION WHICHEVER IS APPLICABLE.  THE SENDER AGREES THAT THE GENERAL CONDITIONS, WHICH CAN BE VIEWED AT";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RETURNLIABILITY2 = "http://my.carrier.example/portal/footer/terms.do, ARE APPLICABLE AND GOVERN THIS CONTRACT.  IF NO SERVICE OR BILLING OPTIONS ARE SELECTED THE FASTEST AVAILABLE SERVICE WILL BE CHARGED TO THE SENDER.";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_TNTDATA = "litPELVAVIOData";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_TNTDATA = "PELVAVIO Data";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_ENTRYCOPY = "litEntryCopy";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_ENTRYCOPY = "Entry Copy";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RETURN = "litReturn";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RETURN = "RETURN";
        /// <summary>
        /// A section title that introduces the PDF417 barcode, whose data path is ralrinia.barcode.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SCANBARCODE = "cmbScanBarcode";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_SCANBARCODE = "Scan this barcode PDF for PELVAVIO consignment details";
        /// <summary>
        /// Named with the line prefix but carries a text value: repeated groups of four underscores
        /// and two spaces, so the printed width follows the number of groups.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DOTTEDLINE = "lineDottedLine";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_DOTTEDLINE = "____  ____  ____  ____  ____  ____  ____  ____  ____  ____  ____  ____  ____  ____  ____  ____  ____  ____  ____  ____  ";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_FOLDHERE = "litFoldHere";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_FOLDHERE = "FOLD HERE";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RETURNINSTRUCTIONSTITLE = "litReturnInstructionsTitle";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RETURNINSTRUCTIONSTITLE = "RETURN PELVAVIO INSTRUCTIONS";
        public const string TEMPLATESEED_ELEMENTNAME_LINERETURNINSTRUCTIONSTITLE = "lineReturnInstructionsTitle";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RETURNINSTRUCTIONS = "litReturnInstructions";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RETURNINSTRUCTIONSLINE1 = "We have been assigned to arrange the transport of a consignment from you.  Please prepare";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RETURNINSTRUCTIONSLINE2 = "your shipment by placing the PELVAVIO label on the piece(s).  You need to contact your local PELVAVIO";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RETURNINSTRUCTIONSLINE3 = "to arrange collection.";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RETURNINSTRUCTIONSLINE4 = "If your shipment(s) are customs controlled, you must also provide an invoice (with appropriate";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RETURNINSTRUCTIONSLINE5 = "number of copies for the country you are shipping to) and hand over to the PELVAVIO Driver.";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RETURNINSTRUCTIONSLINE6 = "Thank you in advance for your cooperation,";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RETURNINSTRUCTIONSLINE7 = "PELVAVIO";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RETURNINSTRUCTIONSLINE8 = "Terms and Conditions apply - as per http://www.carrier.example website";
        public const string TEMPLATESEED_ELEMENTNAME_LINEBOTTOM = "lineBottom";
        #endregion

        #region Manifest
        /// <summary>
        /// Manifest captions, with the sender account caption here and separate from the ConNote
        /// sender account caption.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_SENDERACCOUNT = "Sender Account:";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_TITLE = "litTitle";
        /// <summary>
        /// Ends in " - " so a value placed right after it continues the title, as the detail title
        /// at 603 also does.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_COLLECTIONMANIFESTSUMMARY = "COLLECTION MANIFEST (SUMMARY) - ";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_TNTEXPRESS = "litPELVAVIOExpress";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_TNTEXPRESS = "PELVAVIO Express";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SENDERNAME = "litSenderName";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_SENDERNAME = "Sender Name:";
        /// <summary>
        /// Page numbering is built from four parts. "Page " ends in a space and " of " has spaces
        /// on both sides, so "Page " plus a CurrentPage of 2 plus " of " plus a TotalPages of 5
        /// reads "Page 2 of 5" with no extra spacing.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_PAGEXOFY = "litPageXOfY";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_PAGE = "Page ";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_OF = " of ";
        public const string TEMPLATESEED_ELEMENTVALUE_EXTENDED_CURRENTPAGE = "CurrentPage";
        public const string TEMPLATESEED_ELEMENTVALUE_EXTENDED_TOTALPAGES = "TotalPages";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_NUMBEROF = "litNumberOf";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_NUMBEROF = "No. of";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_PIECES = "litPieces";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_PIECES = "Pieces";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_KILOGRAMS = "litKilograms";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_KILOGRAMS = "(kg)";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_SHIPPERREF = "Shipper Ref.";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RECEIVER = "Receiver";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_DESTINATION = "Destination";
        /// <summary>
        /// As a .NET custom date format, yyyy is the four-digit year, MM the zero-padded month
        /// (capital M; lower-case mm would be minutes) and dd the zero-padded day. Each "/" is the
        /// current culture's date separator, not a literal slash, so the output under a culture
        /// whose separator is "-" shows hyphens instead.
        /// </summary>
        public const string TEMPLATESEED_SUMMARYMANIFEST_DATE_FORMAT = "yyyy/MM/dd";
        /// <summary>
        /// Two literals make one liability paragraph, with the sentence split across the break;
        /// they carry a SUMMARYMANIFEST prefix rather than TEMPLATESEED.
        /// </summary>
        public const string SUMMARYMANIFEST_ELEMENTVALUE_STATIC_LIABILITY1 = "PELVAVIO'S LIABILITY FOR LOSS, DAMAGE AND DELAY IS LIMITED BY THE CMR CONVENTION OR THE WARSAW CONVENTION, WHICHEVER IS APPLICABLE. THE SENDER AGREES THAT THE GENERAL CONDITIONS, ACCESSIBLE VIA THE PELVAVIO";
        public const string SUMMARYMANIFEST_ELEMENTVALUE_STATIC_LIABILITY2 = "HELP, ARE ACCEPTABLE AND GOVERN THIS CONTRACT. IF NO SERVICE OR BILLING OPTION IS SELECTED THEN THE FASTEST AVAILABLE SERVICE WILL BE CHARGED TO THE SENDER.";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_LOADEDBY = "litLoadedBy";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_LOADEDBY = "The consignments(s) has been loaded by PELVAVIO or a designated agent of PELVAVIO and a check of the number and condition of the consignment(s) has been undertaken by PELVAVIO.";
        /// <summary>
        /// Print date and time each have a caption and a var element, plus extended keys PrintTime
        /// here and PrintDate further down.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_PRINTDATE = "litPrintDate";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_PRINTDATE = "Print Date:";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_PRINTDATE = "varPrintDate";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_PRINTTIME = "litPrintTime";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_PRINTTIME = "Print Time:";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_PRINTTIME = "varPrintTime";
        public const string TEMPLATESEED_ELEMENTVALUE_EXTENDED_PRINTTIME = "PrintTime";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_CONNBR = "Con Nr";
        /// <summary>
        /// Region names are PascalCase strings like the Ralrinia region value; TotalsAndSignature,
        /// ShipmentSummary and Shipment must each stay distinct.
        /// </summary>
        public const string TEMPLATESEED_REGIONNAME_TOTALSANDSIGNATURE = "TotalsAndSignature";
        public const string TEMPLATESEED_REGIONNAME_SHIPMENTSUMMARY = "ShipmentSummary";
        /// <summary>
        /// Grand totals use extended keys for consignment count, package count and weight.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_GRANDTOTALS = "litGrandTotals";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_GRANDTOTALS = "Grand Totals:";
        public const string TEMPLATESEED_ELEMENTNAME_EXTENDED_TOTALCONSIGNMENTCOUNT = "extTotalConsignmentCount";
        public const string TEMPLATESEED_ELEMENTVALUE_EXTENDED_TOTALCONSIGNMENTCOUNT = "TotalConsignmentCount";
        public const string TEMPLATESEED_ELEMENTNAME_EXTENDED_TOTALPACKAGECOUNT = "extTotalPackageCount";
        public const string TEMPLATESEED_ELEMENTVALUE_EXTENDED_TOTALPACKAGECOUNT = "TotalPackageCount";
        public const string TEMPLATESEED_ELEMENTNAME_EXTENDED_TOTALWEIGHT = "extTotalWeight";
        /// <summary>
        /// Only the capital T separates this key from the totalWeight path in the Ralrinia group; a
        /// case-insensitive comparison would not tell the two apart.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_EXTENDED_TOTALWEIGHT = "TotalWeight";
        /// <summary>
        /// Signature, received-by and date blanks used in the totals area, with the underscore
        /// lengths part of the text.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_SENDERSSIGNATURELONG = "Sender's Signature _______________________________________________________";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_DATEONLY = "Date ____/____/____";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RECEIVEDBYTNT = "Received by PELVAVIO _________________________________________________________";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_DATETIMEHRS = "Date ____/____/____ Time ___:___ hrs";
        public const string TEMPLATESEED_ELEMENTVALUE_EXTENDED_PRINTDATE = "PrintDate";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_COLLECTIONMANIFESTDETAIL = "COLLECTION MANIFEST (DETAIL) - ";
        /// <summary>
        /// Ship date and manifest ID head the detail manifest; the manifest ID is an extended
        /// element with no value constant here.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SHIPDATE = "litShipDate";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_SHIPDATE = "Ship Date:";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_SHIPDATE = "varShipDate";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_MANIFESTID = "litManifestID";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_MANIFESTID = "Manifest ID:";
        public const string TEMPLATESEED_ELEMENTNAME_EXTENDED_MANIFESTID = "extManifestID";
        public const string TEMPLATESEED_REGIONNAME_SHIPMENT = "Shipment";
        /// <summary>
        /// Sender, receiver, collection and delivery captions for each shipment on the detail
        /// manifest; several elements join a name with its address in one field.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_SENDERCONTACT = "Sender Contact:";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SENDERTEL = "litSenderTel";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_SENDERTEL = "Tel:";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RECEIVERNAME = "Receiver Name:";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RECEIVERVAT = "litReceiverVAT";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RECEIVERVAT = "Receiver VAT Nr:";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_RECEIVERVAT = "varReceiverVAT";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RECEIVERANDADDRESS = "litReceiverAndAddress";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_ANDADDRESS = "& Address:";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_RECEIVERANDADDRESS = "varReceiverAndAddress";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RECEIVERTEL = "Receiver Tel:";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RECEIVERCONTACTNAME = "Receiver Contact:";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_COLLECTIONNAMEANDADDRESS = "Collection:";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_COLLECTIONNAMEANDADDRESS = "varCollectionNameAndAddress";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_COLLECTIONANDADDRESS = "litCollectionAndAddress";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_COLLECTIONANDADDRESS = "varCollectionAndAddress";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_DELIVERYNAMEANDADDRESS = "Delivery:";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DELIVERYANDADDRESS = "litDeliveryAndAddress";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_DELIVERYANDADDRESS = "varDeliveryAndAddress";
        /// <summary>
        /// Shipment detail captions; the Serv: and Opts: short forms differ from the ConNote
        /// captions for services and options.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_NOPIECES = "No. Pieces:";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_INSURANCEVALUE = "Insurance Value :";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_INVOICEVALUE2 = "Invoice Value:";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_DESCRIPTION = "Description (inlcuding packing and marks)";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DIMENSIONS = "litDimensions";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_DIMENSIONS = "Dimensions (L x W x H)";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_TOTALCONSIGNMENTVOLUME = "Total Consignment Volume:";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_SERV = "Serv:";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_OPTS = "Opts:";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_SHIPMENTREFERENCE = "Shipment Ref:";
        /// <summary>
        /// Sending and Receiving are paired captions, values first and element names after.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_SENDING = "Sending";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RECEIVING = "Receiving";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SENDING = "litSending";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RECEIVING = "litReceiving";
        /// <summary>
        /// Payer and dangerous goods descriptions are var elements, separate from the extPayer and
        /// extDangerousGoods keys in the ConNote group.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_PAYERDESCRIPTION = "varPayerDescription";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_DANGEROUSGOODSDESCRIPTION = "varDangerousGoodsDescription";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RECEIVERACCOUNTNUMBER = "litReceiverAccountNumber";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_RECEIVERACCOUNTNUMBER = "varReceiverAccountNumber";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_RECEIVERACCOUNTNUMBER = "Receiver Acc Number:";
        /// <summary>
        /// The fifth instruction line, used beyond the four Ralrinia slots.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_SPECINSTRUCTIONS5 = "varSpecialInstructions5";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_SPECINSTRUCTIONS5 = "instructionsLine5";
        #endregion

        #region ACS Dry Ice
        /// <summary>
        /// The dry ice check sheet uses boxes for yes and no answers, quantity, consignment
        /// information, comments, the important notice and the final decision.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_YESNOBOX = "yesNoBox";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_ACSDRYICE = "litACSDryIce";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_ACSDRYICE = "ACS Dry Ice";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DGCHECKSHEET = "litDGChecksheet";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_DGCHECKSHEET = "Dangerous Goods Acceptance Check Sheet for all shipments packed in Dry Ice (Carbon Dioxide, solid)";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_NETQUANTITYBOX = "netQuantityBox";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_NETQUANTITY = "litNetQuantity";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_NETQUANTITY = "Net quantity of Dry Ice in this shipment: (non mandatory field)";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_KGUPPER = "litKGUpper";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_KGUPPER = "KG";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_CONSIGNMENTINFORMATIONBOX = "netConsignmentInformationBox";
        /// <summary>
        /// Consignment information captions for the dry ice sheet, with a var element for the
        /// destination depot.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_CONSIGNMENTNOTENUMBER = "litConsignmentNoteNumber";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_CONSIGNMENTNOTENUMBER = "Consignment Note Number:";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_ORIGINDEPOT = "litOriginDepot";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_ORIGINDEPOT = "Origin Depot:";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DESTINATIONDEPOT = "litDestinationDepot";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_DESTINATIONDEPOT = "Destination Depot:";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SHIPPER = "litShipper";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_SHIPPER = "Shipper:";
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_DESTINATIONDEPOT = "varDestinationDepot";
        /// <summary>
        /// Index and message names for checklist rows; the row texts themselves are the SECTION
        /// constants below.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_INDEX = "litIndex";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_MESSAGE = "litMessage";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_ONTHEPACKAGE = "litOnThePackage";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_ONTHEPACKAGE = "ON THE PACKAGE";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_ONTHEPACKAGESUBHEADING = "litOnThePackageSubheading";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_ONTHEPACKAGESUBHEADING = "(Markings and labels correspond to shipper’s declaration and must be durably affixed)";
        /// <summary>
        /// Although in the ELEMENTNAME family, the SECTION constants hold the sentence text of the
        /// checklist rows, numbered 1 to 19; rows 5, 6, 9 and 16 continue on a LINE2 constant.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SECTION1MESSAGE = "Package in good condition and free of leakage, odor, or external damage.";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SECTION2MESSAGE = "Shipper and Consignee name and full address marked on package.";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SECTION3MESSAGE = "UN 1845 marked on package and meets size requirements.";
        /// <summary>
        /// Contains typographic quotation marks (U+201C and U+201D), not the ASCII double quote, as
        /// do several other dry ice texts; they print as written only where the output encoding can
        /// hold those characters.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SECTION4MESSAGE = "“Carbon Dioxide, Solid” or “Dry Ice” marked on package.";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SECTION5MESSAGE = "Class 9 hazard label affixed on same surface as Proper Shipping Name in diamond shape when";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SECTION5MESSAGELINE2 = "package dimensions are adequate.";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SECTION6MESSAGE = "Net weight marked on package (including Overpack) in kilograms.  Maximum net weight 200 kg per package unless";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SECTION6MESSAGELINE2 = "Special Provision A151 or an Overpack.";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SECTION7MESSAGE = "The packaging conforms with Packing Instruction 954 and the package is vented to permit the release of gas.";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SECTION8MESSAGE = "Package large enough to support all markings, labels, documentation and none are placed at the bottom of the package.";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SECTION9MESSAGE = "Markings and label(s) meeting IATA specifications, correctly applied (not obscured or covering required markings, not";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SECTION9MESSAGELINE2 = "folded or wrapped on more than one face of package); irrelevant or contradictory markings/labels removed or obliterated.";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SECTION10MESSAGE = "The UN Number “1845”, preceded by the prefix “UN”";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SECTION11MESSAGE = "The words “Carbon Dioxide, solid” or “Dry Ice”";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SECTION12MESSAGE = "The number of Packages of Dry Ice";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SECTION13MESSAGE = "The net quantity of Dry Ice in Kilograms (for example, 2 x 10, kg)";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SECTION14MESSAGE = "The quantity of dry ice per package is 200kg or less.";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SECTION15MESSAGE = "The number of packages containing Dry Ice delivered as on Consignment Note / Air Waybill.";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SECTION16MESSAGE = "Packaging Use marks and hazard and handling labels, as required are clearly visible or reproduced on the";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SECTION16MESSAGELINE2 = "outside of the overpack.";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SECTION17MESSAGE = "The word “Overpack” marked if markings and labels are not visible.";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SECTION18MESSAGE = "The total net quantity of carbon dioxide, solid (dry ice) in the overpack.";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SECTION19MESSAGE = "Complies with all other applicable State and Operator variations.";
        /// <summary>
        /// The consignment note heading, subheading and note introduce the rows the note's
        /// description box must show.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_ONTHECONSIGNMENTNOTE = "litOnTheConsignmentNote";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_ONTHECONSIGNMENTNOTE = "ON THE CONSIGNMENT NOTE";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_ONTHECONSIGNMENTNOTESUBHEADING = "litOnTheConsignmentNoteSubheading";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_ONTHECONSIGNMENTNOTESUBHEADING = "The Consignment Note contains the following information in the description box:";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_ONTHECONSIGNMENTNOTENOTE = "litOnTheConsignmentNoteNote";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_ONTHECONSIGNMENTNOTENOTE = "Note: The Package Instruction “954” is optional.";
        /// <summary>
        /// Three literal headings: quantity, overpacks, and state and operator variations.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_QUANTITY = "litQuantity";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_QUANTITY = "QUANTITY";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_OVERPACKS = "litOverpacks";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_OVERPACKS = "OVERPACKS";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_STATEANDOPERATORVARIATIONS = "litStateAndOperatorVariations";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_STATEANDOPERATORVARIATIONS = "State and Operator Variations";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_COMMENTSBOX = "CcmmentsBox";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_COMMENTS = "litComments";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_COMMENTS = "Comments:";
        /// <summary>
        /// The rejection instruction caption, printed alongside the checklist answers.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_IFANYBOXCHECKEDNO = "litIfAnyBoxCheckedNo";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_IFANYBOXCHECKEDNO = "IF ANY BOX IS CHECKED “NO”, DO NOT ACCEPT THE SHIPMENT AND GIVE A DUPLICATE COPY OF THIS COMPLETED FORM TO THE SHIPPER.";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_IMPORTANTNOTICEBOX = "importantNoticeBox";
        public const string TEMPLATESEED_ELEMENTNAME_LINE6V = "line6V";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_IMPORTANTNOTICETITLE = "litImportantNotice";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_IMPORTANTNOTICETITLE = "Important Notice:";
        /// <summary>
        /// One element name with seven value lines; LINE1 and LINE7 end in a space, and sentences
        /// run across line breaks, so the lines keep their order.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_IMPORTANTNOTICELINES = "litImportantNoticeLines";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_IMPORTANTNOTICELINE1 = "This ACS is applicable for air transport only.  You must be trained and certified ";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_IMPORTANTNOTICELINE2 = "to complete this form.";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_IMPORTANTNOTICELINE3 = "If any of the above questions is answered with ‘NO’, the shipment is not acceptable for";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_IMPORTANTNOTICELINE4 = "transport & MUST be returned to the shipper along with a copy of this form.  Another";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_IMPORTANTNOTICELINE5 = "copy of this form should be kept on file.";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_IMPORTANTNOTICELINE6 = "If the shipment is acceptable for transport, keep the white copy together with a copy of the";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_IMPORTANTNOTICELINE7 = "Consignment note on file at origin depot & attach the yellow copy to the package. ";
        /// <summary>
        /// The final decision is a caption, then an acceptable box and caption, and a not
        /// acceptable box and caption.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_AFTERCHECKING = "litAfterChecking";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_AFTERCHECKING = "After checking all the items, this shipment is:";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_ACCEPTABLEBOX = "acceptableBox";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_ACCEPTABLE = "litAcceptable";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_ACCEPTABLE = "ACCEPTABLE";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_NOTACCEPTABLEBOX = "notAcceptableBox";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_NOTACCEPTABLE = "litNotAcceptable";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_NOTACCEPTABLE = "NOT ACCEPTABLE";
        /// <summary>
        /// Checked-by, block-capitals, depot and miscellaneous captions close the form.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_CHECKEDBY = "litCheckedBy";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_CHECKEDBY = "Checked By:";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_NAMEINBLOCKCAPITALS = "litNameInBlockCapitals";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_NAMEINBLOCKCAPITALS = "(name in block capitals + signature)";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_DEPOTGATEWAY = "litDepotGateway";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_DEPOTGATEWAY = "Depot/Gateway:";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_MISCELLANEOUS = "litMiscellaneous";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_MISCELLANEOUS = "Miscellaneous";
        /// <summary>
        /// Diamond, nine, triangle and spike names identify drawn shape parts, with no value
        /// constants.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_LINE_DIAMOND1TOPLEFT = "lineDiamond1TopLeft";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_DIAMOND1TOPRIGHT = "lineDiamond1TopRight";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_DIAMOND1BOTTOMRIGHT = "lineDiamond1BottomRight";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_DIAMOND1BOTTOMLEFT = "lineDiamond1BottomLeft";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_DIAMOND2TOPLEFT = "lineDiamond2TopLeft";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_DIAMOND2TOPRIGHT = "lineDiamond2TopRight";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_DIAMOND2BOTTOMRIGHT = "lineDiamond2BottomRight";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_DIAMOND2BOTTOMLEFT = "lineDiamond2BottomLeft";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_DIAMONDHORIZONTAL = "lineDiamondHorizontal";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_NINE = "litNine";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_LEFTTRIANGLE = "leftTriangle";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_RIGHTTRIANGLE = "rightTriangle";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SPIKE1 = "spike1";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SPIKE2 = "spike2";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SPIKE3 = "spike3";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SPIKE4 = "spike4";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_SPIKE5 = "spike5";
        /// <summary>
        /// Unlike the other line names, these two end in an underscore, so a name built by
        /// appending a suffix, for example "1", reads lineStrikeThroughN_1 or lineStrikeThroughY_1.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_LINE_STRIKETHROUGHN = "lineStrikeThroughN_";
        public const string TEMPLATESEED_ELEMENTNAME_LINE_STRIKETHROUGHY = "lineStrikeThroughY_";
        #endregion

        #region Element Values (not string)
        /// <summary>
        /// Same text as TEMPLATESEED_ELEMENTVALUE_VARIABLE_HAZARDOUS in the Left Right group;
        /// editing one leaves the other unchanged.
        /// </summary>
        public const string ELEMENTVALUE_HAZARDOUS = "HAZARDOUS";
        public const string RENDERINSTRUCTIONS_HIGHLIGHTED = "highlighted";
        #endregion
        #endregion

        /// <summary>
        /// Verbatim string ending in a backslash, so a file name can be added straight on. For
        /// example, this directory plus "BelronoLabel" plus the suffix below gives a path ending in
        /// "BelronoLabel-Template.txt".
        /// </summary>
        public const string SAVETEMPLATE_DIRECTORY = @"C:\1PriraVik\";
        /// <summary>
        /// Every saved file name ends with this suffix, so the template name is the part before
        /// "-Template.txt"; the hyphen keeps the two apart even for a name with a space such as
        /// "Commercial Invoice".
        /// </summary>
        public const string SAVETEMPLATE_FILENAME_SUFFIX = "-Template.txt";

        #region Barcode
        /// <summary>
        /// The address label's literal captions, placed next to its barcode element.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_TNTADDRESSLABEL = "litPELVAVIOAddressLabel";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_TNTADDRESSLABEL = "PELVAVIO Address Label";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_REPLACEWITHROUTINGLABEL = "litReplaceWithRoutingLabel";
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_REPLACEWITHROUTINGLABEL = "* Replace with Routing Label *";
        public const string TEMPLATESEED_ELEMENTNAME_STATIC_ROUTINGP = "litRoutingP";
        /// <summary>
        /// A single-letter literal with its own box element, boxRoutingP.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTVALUE_STATIC_ROUTINGP = "P";
        public const string TEMPLATESEED_ELEMENTNAME_BOX_ROUTINGP = "boxRoutingP";
        /// <summary>
        /// Reads the same top-level "barcode" path as barcode128C, so both barcode elements show
        /// one field.
        /// </summary>
        public const string TEMPLATESEED_ELEMENTNAME_VARIABLE_BARCODE39 = "barcode39";
        public const string TEMPLATESEED_ELEMENTVALUE_VARIABLE_BARCODE39 = "barcode";
        #endregion
    }
}
