/*
 * Holds the element and attribute names of an ExpressLabel label response as compile-time string
 * constants, rooted at labelResponse, whose children are consignment, brokenRules and fault. As
 * with the request names, the values are camelCase and must match exactly, because XML names are
 * case-sensitive. The three depot option strings are equal to the member names of the DepotOptions
 * enum, so calling ToString() on a DepotOptions value yields the matching string.
 */
namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Constants
{
	public static class ResponseConstants
	{
		public const string ACTIONDEPOT_ACTIONDAYOFWEEK_XELEMENT = "actionDayOfWeek";
		public const string ACTIONDEPOT_ACTIONDATE_XELEMENT = "actionDate";
		public const string BARCODE_SYMBOLOGY_XATTRIBUTE = "symbology";
		/// <summary>
		/// The same key attribute string is defined again for broken rules, consignments and
		/// faults.
		/// </summary>
		public const string BROKENRULE_KEY_XATTRIBUTE = "key";
		public const string BROKENRULE_ERRORCODE_XELEMENT = "errorCode";
		public const string BROKENRULE_ERRORDESCRIPTION_XELEMENT = "errorDescription";
		public const string CONSIGNMENT_KEY_XATTRIBUTE = "key";
		public const string CONSIGNMENT_PIECELABELS_XELEMENT = "pieceLabelData";
		public const string CONSIGNMENT_CONSIGNMENTLABELS_XELEMENT = "consignmentLabelData";
		public const string CONSIGNMENTLABEL_CONSIGNMENTNUMBER_XELEMENT = "consignmentNumber";
		public const string CONSIGNMENTLABEL_SENDER_XELEMENT = "sender";
		public const string CONSIGNMENTLABEL_DELIVERY_XELEMENT = "delivery";
		public const string CONSIGNMENTLABEL_PRODUCT_XELEMENT = "product";
		/// <summary>
		/// This holds the singular option, the same value as the request's
		/// PRODUCT_OPTIONS_XELEMENT.
		/// </summary>
		public const string CONSIGNMENTLABEL_OPTIONS_XELEMENT = "option";
		public const string CONSIGNMENTLABEL_ACCOUNT_XELEMENT = "account";
		public const string CONSIGNMENTLABEL_TOTALNUMBEROFPIECES_XELEMENT = "totalNumberOfPieces";
		public const string CONSIGNMENTLABEL_COLLECTIONDATE_XELEMENT = "collectionDate";
		public const string CONSIGNMENTLABEL_MARKETDISPLAY_XELEMENT = "marketDisplay";
		public const string CONSIGNMENTLABEL_TRANSPORTDISPLAY_XELEMENT = "transportDisplay";
		public const string CONSIGNMENTLABEL_FREECIRCULATIONDISPLAY_XELEMENT = "freeCirculationDisplay";
		public const string CONSIGNMENTLABEL_SORTSPLITTEXT_XELEMENT = "sortSplitText";
		public const string CONSIGNMENTLABEL_XRAYDISPLAY_XELEMENT = "xrayDisplay";
		public const string CONSIGNMENTLABEL_ORIGINDEPOT_XELEMENT = "originDepot";
		public const string CONSIGNMENTLABEL_TRANSITDEPOTS_XELEMENT = "transitDepots";
		public const string CONSIGNMENTLABEL_DESTINATIONDEPOT_XELEMENT = "destinationDepot";
		public const string CONSIGNMENTLABEL_MICROZONE_XELEMENT = "microzone";
		public const string CONSIGNMENTLABEL_CLUSTERCODE_XELEMENT = "clusterCode";
		public const string CONSIGNMENTLABEL_LEGALCOMMENTS_XELEMENT = "legalComments";
		public const string CONSIGNMENTLABEL_CASHAMOUNT_XELEMENT = "cashAmount";
		/// <summary>
		/// specialInstructions here differs in case from the request's specialinstructions, so the
		/// two are separate XML names.
		/// </summary>
		public const string CONSIGNMENTLABEL_SPECIALINSTRUCTIONS_XELEMENT = "specialInstructions";
		public const string CONSIGNMENTLABEL_BULKSHIPMENT_XELEMENT = "bulkShipment";
		public const string CONSIGNMENTLABEL_ORIGINDEPOTNUMERICCODE_XELEMENT = "originDepotNumericCode";
		public const string CONSIGNMENTLABEL_DESTINATIONDEPOTNUMERICCODE_XELEMENT = "destinationDepotNumericCode";
		public const string DEPOT_DEPOTCODE_XELEMENT = "depotCode";
		/// <summary>
		/// These values equal the DepotOptions member names; renaming only one side makes them
		/// differ.
		/// </summary>
		public const string DEPOTS_TRANSITDEPOT_XELEMENTOPTION = "transitDepot";
		public const string DEPOTS_SORTDEPOT_XELEMENTOPTION = "sortDepot";
		public const string DEPOTS_ACTIONDEPOT_XELEMENTOPTION = "actionDepot";
		/// <summary>
		/// SupportedDepotOptions is the only PascalCase value in this class; every other value
		/// starts with a lower-case letter.
		/// </summary>
		public const string DEPOTS_SUPPORTEDDEPOTOPTIONS_XATTRIBUTE = "SupportedDepotOptions";
		public const string DESTINATIONDEPOT_DUEDAYOFMONTH_XELEMENT = "dueDayOfMonth";
		public const string DESTINATIONDEPOT_DUEDATE_XELEMENT = "dueDate";
		/// <summary>
		/// id is an attribute filed under the ELEMENTWITHATTRIBUTE prefix, which names no single
		/// parent element.
		/// </summary>
		public const string ELEMENTWITHATTRIBUTE_ID_XATTRIBUTE = "id";
		public const string EXPRESSLABELRESPONSE_CONSIGNMENT_XELEMENT = "consignment";
		public const string EXPRESSLABELRESPONSE_BROKENRULES_XELEMENT = "brokenRules";
		public const string EXPRESSLABELRESPONSE_FAULT_XELEMENT = "fault";
		public const string EXPRESSLABELRESPONSE_XMLROOT = "labelResponse";
		public const string FAULT_KEY_XATTRIBUTE = "key";
		/// <summary>
		/// code and renderInstructions are attributes under LABELRENDERSETTINGS, not child
		/// elements.
		/// </summary>
		public const string LABELRENDERSETTINGS_CODE_XATTRIBUTE = "code";
		public const string LABELRENDERSETTINGS_RENDERINSTRUCTIONS_XATTRIBUTE = "renderInstructions";
		public const string PIECELABEL_PIECENUMBER_XELEMENT = "pieceNumber";
		public const string PIECELABEL_WEIGHTDISPLAY_XELEMENT = "weightDisplay";
		public const string PIECELABEL_PIECEREFERENCE_XELEMENT = "pieceReference";
		public const string PIECELABEL_BARCODE_XELEMENT = "barcode";
		public const string PIECELABEL_TWODBARCODE_XELEMENT = "twoDBarcode";
		public const string PIECELABEL_PIECECONSIGNMENTNUMBER_XELEMENT = "pieceConsignmentNumber";
		public const string SORTDEPOT_SORTCELLINDICATOR_XELEMENT = "sortCellIndicator";
		public const string SORTDEPOT_SORTLOCATIONCODE_XELEMENT = "sortLocationCode";
		/// <summary>
		/// productCode and division are element names filed under the RALRINIA prefix.
		/// </summary>
		public const string RALRINIA_PRODUCTCODE_XELEMENT = "productCode";
		public const string RALRINIA_DIVISION_XELEMENT = "division";
	}
}
