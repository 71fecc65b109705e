/*
 * Holds the fixed node names of the ExpressConnect response XML as compile-time string constants.
 * Each constant name gives a parent element, a node and a node kind: XELEMENT marks a child
 * element, XATTRIBUTE an attribute and XMLROOT a root element name. Several roots are covered:
 * document for the normal response, CONSIGNMENTBATCH, and the lower-case parse_error and
 * runtime_error forms. XML names are case-sensitive, so each value must keep its exact spelling
 * and casing.
 */
namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Constants
{
	/// <summary>
	/// Because the members are const, C# copies their values into every assembly that references
	/// them at compile time, so a changed value reaches another assembly only after that assembly
	/// is rebuilt.
	/// </summary>
	public static class ResponseConstants
	{
		public const string ARTICLE_PACKAGECODE_XELEMENT = "PACKAGECODE";
		public const string ARTICLE_WEIGHT_XELEMENT = "WEIGHT";
		public const string ARTICLE_ORIGINCOUNTRY_XELEMENT = "ORIGINCOUNTRY";
		/// <summary>
		/// CONREF and CONNUMBER sit at consignment level; these two strings, together with
		/// GROUPCODE, are also the member names of ActivityRequestReferenceType.
		/// </summary>
		public const string CONSIGNMENTBASE_CONREF_XELEMENT = "CONREF";
		public const string CONSIGNMENTBASE_CONNUMBER_XELEMENT = "CONNUMBER";
		/// <summary>
		/// CONSIGNMENTBATCH is a second root name, apart from the document root, with its own
		/// BARCODEURL, HOST, IMAGESDIR and CONSIGNMENT children.
		/// </summary>
		public const string CONSIGNMENTBATCH_XMLROOT = "CONSIGNMENTBATCH";
		public const string CONSIGNMENTBATCH_BARCODEURL_XELEMENT = "BARCODEURL";
		public const string CONSIGNMENTBATCH_HOST_XELEMENT = "HOST";
		public const string CONSIGNMENTBATCH_IMAGESDIR_XELEMENT = "IMAGESDIR";
		/// <summary>
		/// This is the same string as SHIP_CONSIGNMENT_XELEMENT; only the prefix tells which parent
		/// each one is meant for.
		/// </summary>
		public const string CONSIGNMENTBATCH_CONSIGNMENT_XELEMENT = "CONSIGNMENT";
		public const string CONSIGNMENTCREATEBOOKSHIP_SUCCESS_XELEMENT = "SUCCESS";
		public const string CONSIGNMENTCREATEBOOKSHIP_FIRSTTIMETRADER_XELEMENT = "FIRSTTIMETRADER";
		public const string CONSIGNMENTCREATEBOOKSHIP_BOOKINGREF_XELEMENT = "BOOKINGREF";
		/// <summary>
		/// Attributes of the consignment document are camelCase while its child elements are upper
		/// case, so the attribute originCountry and the element ORIGINCOUNTRY are different XML
		/// names.
		/// </summary>
		public const string CONSIGNMENTDOCUMENT_ORIGINCOUNTRY_XATTRIBUTE = "originCountry";
		public const string CONSIGNMENTDOCUMENT_MARKETTYPE_XATTRIBUTE = "marketType";
		public const string CONSIGNMENTDOCUMENT_HEADER_XELEMENT = "HEADER";
		public const string CONSIGNMENTDOCUMENT_RECEIVER_XELEMENT = "RECEIVER";
		public const string CONSIGNMENTDOCUMENT_DELIVERY_XELEMENT = "DELIVERY";
		public const string CONSIGNMENTDOCUMENT_CUSTOMERREF_XELEMENT = "CUSTOMERREF";
		public const string CONSIGNMENTDOCUMENT_CONSIGNMENTTYPE_XELEMENT = "CONSIGNMENTTYPE";
		public const string CONSIGNMENTDOCUMENT_TOTALWEIGHT_XELEMENT = "TOTALWEIGHT";
		public const string CONSIGNMENTDOCUMENT_TOTALVOLUME_XELEMENT = "TOTALVOLUME";
		public const string CONSIGNMENTDOCUMENT_PAYMENTIND_XELEMENT = "PAYMENTIND";
		public const string CONSIGNMENTDOCUMENT_TOTALITEMS_XELEMENT = "TOTALITEMS";
		public const string CONSIGNMENTDOCUMENT_TOTALVALUE_XELEMENT = "TOTALVALUE";
		public const string CONSIGNMENTDOCUMENT_CURRENCY_XELEMENT = "CURRENCY";
		public const string CONSIGNMENTDOCUMENT_GOODSVALUE_XELEMENT = "GOODSVALUE";
		public const string CONSIGNMENTDOCUMENT_INSURANCEVALUE_XELEMENT = "INSURANCEVALUE";
		public const string CONSIGNMENTDOCUMENT_INSURANCECURRENCY_XELEMENT = "INSURANCECURRENCY";
		public const string CONSIGNMENTDOCUMENT_DIVISION_XELEMENT = "DIVISION";
		public const string CONSIGNMENTDOCUMENT_PDF417FORMAT_XELEMENT = "PDF417FORMAT";
		public const string CONSIGNMENTDOCUMENT_SERVICE_XELEMENT = "SERVICE";
		public const string CONSIGNMENTDOCUMENT_STATCODE_XELEMENT = "STATCODE";
		public const string CONSIGNMENTDOCUMENT_GOODSDESC1_XELEMENT = "GOODSDESC1";
		public const string CONSIGNMENTDOCUMENT_DELIVERYINST_XELEMENT = "DELIVERYINST";
		public const string CONSIGNMENTDOCUMENT_DANGEROUSGOODS_XELEMENT = "DANGEROUSGOODS";
		public const string CONSIGNMENTDOCUMENT_OPTION1_XELEMENT = "OPTION1";
		public const string CONSIGNMENTDOCUMENT_OPTION2_XELEMENT = "OPTION2";
		public const string CONSIGNMENTDOCUMENT_OPTION3_XELEMENT = "OPTION3";
		public const string CONSIGNMENTDOCUMENT_OPTION4_XELEMENT = "OPTION4";
		public const string CONSIGNMENTDOCUMENT_OPTION5_XELEMENT = "OPTION5";
		public const string CONSIGNMENTDOCUMENT_PACKAGE_XELEMENT = "PACKAGE";
		public const string CONSIGNMENTDOCUMENT_PDF417BARCODE_XELEMENT = "PDF417BARCODE";
		public const string CONSIGNMENTDOCUMENT_SERVICEDESCRIPTION_XELEMENT = "SERVICEDESCRIPTION";
		public const string CONSIGNMENTDOCUMENT_ORIGINDEPOTNUMERICCODE_XELEMENT = "ORIGINDEPOTNUMERICCODE";
		public const string CONSIGNMENTDOCUMENT_DESTINATIONDEPOTNUMERICCODE_XELEMENT = "DESTINATIONDEPOTNUMERICCODE";
		public const string CONSIGNMENTPRINT_CONNOTE_XELEMENT = "CONNOTE";
		public const string CONSIGNMENTPRINT_LABEL_XELEMENT = "LABEL";
		public const string CONSIGNMENTPRINT_MANIFEST_XELEMENT = "MANIFEST";
		public const string CONSIGNMENTPRINT_INVOICE_XELEMENT = "INVOICE";
		public const string ERROR_CODE_XELEMENT = "CODE";
		public const string ERROR_DESCRIPTION_XELEMENT = "DESCRIPTION";
		public const string ERROR_SOURCE_XELEMENT = "SOURCE";
		/// <summary>
		/// The main response root is the lower-case document, unlike the upper-case names beneath
		/// it; GROUPCODE, CREATE, PRINT, SHIP and ERROR are its child names.
		/// </summary>
		public const string EXPRESSCONNECTRESPONSE_XMLROOT = "document";
		public const string EXPRESSCONNECTRESPONSE_GROUPCODE_XELEMENT = "GROUPCODE";
		public const string EXPRESSCONNECTRESPONSE_CREATE_XELEMENT = "CREATE";
		public const string EXPRESSCONNECTRESPONSE_PRINT_XELEMENT = "PRINT";
		public const string EXPRESSCONNECTRESPONSE_SHIP_XELEMENT = "SHIP";
		public const string EXPRESSCONNECTRESPONSE_ERROR_XELEMENT = "ERROR";
		/// <summary>
		/// last is an attribute on HEADER rather than one of its child elements.
		/// </summary>
		public const string HEADER_LAST_XATTRIBUTE = "last";
		public const string HEADER_SHIPMENTDATE_XELEMENT = "SHIPMENTDATE";
		public const string HEADER_SENDER_XELEMENT = "SENDER";
		public const string HEADER_COLLECTION_XELEMENT = "COLLECTION";
		public const string HEADER_CARRIAGEFORWARD_XELEMENT = "CARRIAGEFORWARD";
		public const string PACKAGE_REFERENCE_XELEMENT = "REFERENCE";
		public const string PACKAGE_ITEMS_XELEMENT = "ITEMS";
		public const string PACKAGE_GOODSDESC_XELEMENT = "GOODSDESC";
		public const string PACKAGE_LENGTH_XELEMENT = "LENGTH";
		public const string PACKAGE_HEIGHT_XELEMENT = "HEIGHT";
		public const string PACKAGE_WIDTH_XELEMENT = "WIDTH";
		/// <summary>
		/// Holds the same WEIGHT string as ARTICLE_WEIGHT_XELEMENT, so a lookup by this name alone
		/// cannot tell a package's weight from an article's.
		/// </summary>
		public const string PACKAGE_WEIGHT_XELEMENT = "WEIGHT";
		public const string PACKAGE_VOLUME_XELEMENT = "VOLUME";
		public const string PACKAGE_PACKAGEINDEX_XELEMENT = "PACKAGEINDEX";
		public const string PACKAGE_PACKAGEMAX_XELEMENT = "PACKAGEMAX";
		public const string PACKAGE_PREVIOUSPACKAGEITEMCOUNT_XELEMENT = "PREVIOUSPACKAGEITEMCOUNT";
		public const string PACKAGE_ARTICLE_XELEMENT = "ARTICLE";
		/// <summary>
		/// The parse and runtime error names are the only values in this class that contain
		/// underscores, for example error_linepos and error_srcText, so they follow a scheme unlike
		/// the upper-case response elements.
		/// </summary>
		public const string PARSEERROR_XMLROOT = "parse_error";
		public const string PARSEERROR_ERRORLINE_XELEMENT = "error_line";
		public const string PARSEERROR_ERRORLINEPOSITION_XELEMENT = "error_linepos";
		public const string RUNTIMERROR_XMLROOT = "runtime_error";
		public const string RUNTIMERROR_ERRORREASON_XELEMENT = "error_reason";
		public const string RUNTIMERROR_ERRORSOURCETEXT_XELEMENT = "error_srcText";
		public const string SHIP_CONSIGNMENT_XELEMENT = "CONSIGNMENT";
		/// <summary>
		/// units is a camelCase attribute name filed under the UNITSELEMENT prefix rather than
		/// under the name of one parent element.
		/// </summary>
		public const string UNITSELEMENT_UNITS_XATTRIBUTE = "units";
		/// <summary>
		/// The constants from here to the end of the class break the alphabetical-by-prefix order
		/// kept above, but they still belong to the CONSIGNMENTDOCUMENT group.
		/// </summary>
		public const string CONSIGNMENTDOCUMENT_PAYMENTINDDESC_XELEMENT = "PAYMENTINDDESC";
		public const string CONSIGNMENTDOCUMENT_DANGEROUSGOODSDESC_XELEMENT = "DANGEROUSGOODSDESC";
		public const string CONSIGNMENTDOCUMENT_SPECIALINSTRUCTIONSLINE1_XELEMENT = "SPECIALINSTRUCTIONSLINE1";
		public const string CONSIGNMENTDOCUMENT_SPECIALINSTRUCTIONSLINE2_XELEMENT = "SPECIALINSTRUCTIONSLINE2";
		public const string CONSIGNMENTDOCUMENT_SPECIALINSTRUCTIONSLINE3_XELEMENT = "SPECIALINSTRUCTIONSLINE3";
		public const string CONSIGNMENTDOCUMENT_SPECIALINSTRUCTIONSLINE4_XELEMENT = "SPECIALINSTRUCTIONSLINE4";
		public const string CONSIGNMENTDOCUMENT_PRODUCTCODE_XELEMENT = "PRODUCTCODE";
		public const string CONSIGNMENTDOCUMENT_ORIGINDEPOTALPHACODE_XELEMENT = "ORIGINDEPOTALPHACODE";
		public const string CONSIGNMENTDOCUMENT_DESTINATIONDEPOTALPHACODE_XELEMENT = "DESTINATIONDEPOTALPHACODE";
		/// <summary>
		/// CODTYPE, CODAMOUNT and CODCURRENCY have no _XELEMENT suffix, yet they are upper case
		/// like the element names in this group.
		/// </summary>
		public const string CONSIGNMENTDOCUMENT_COD_TYPE = "CODTYPE";
		public const string CONSIGNMENTDOCUMENT_COD_AMOUNT = "CODAMOUNT";
		public const string CONSIGNMENTDOCUMENT_COD_CURRENCY = "CODCURRENCY";
	}
}
