/*
 * Holds the element and attribute names of an ExpressLabel label request as compile-time string
 * constants, with labelRequest as the root and consignment beneath it. Unlike the upper-case
 * ExpressConnect names, these values are camelCase. XML names are case-sensitive, so each value
 * must keep its exact spelling.
 */
namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Constants
{
	public static class RequestConstants
	{
		public const string ACCOUNT_ACCOUNTNUMBER_XELEMENT = "accountNumber";
		public const string ACCOUNT_ACCOUNTCOUNTRYCODE_XELEMENT = "accountCountry";
		/// <summary>
		/// key is the only attribute name in this class; every other constant here names an
		/// element.
		/// </summary>
		public const string CONSIGNMENT_KEY_XATTRIBUTE = "key";
		public const string CONSIGNMENT_CONSIGNMENTIDENTITY_XELEMENT = "consignmentIdentity";
		public const string CONSIGNMENT_COLLECTIONDATETIME_XELEMENT = "collectionDateTime";
		public const string CONSIGNMENT_SENDER_XELEMENT = "sender";
		public const string CONSIGNMENT_DELIVERY_XELEMENT = "delivery";
		public const string CONSIGNMENT_CONTACT_XELEMENT = "contact";
		public const string CONSIGNMENT_PRODUCT_XELEMENT = "product";
		public const string CONSIGNMENT_ACCOUNT_XELEMENT = "account";
		/// <summary>
		/// This value is all lower case, while the label response uses specialInstructions; the two
		/// are different XML names and cannot be swapped for each other.
		/// </summary>
		public const string CONSIGNMENT_SPECIALINSTRUCTIONS_XELEMENT = "specialinstructions";
		public const string CONSIGNMENT_CASHAMOUNT_XELEMENT = "cashAmount";
		public const string CONSIGNMENT_CASHCURRENCY_XELEMENT = "cashCurrency";
		public const string CONSIGNMENT_CASHTYPE_XELEMENT = "cashType";
		public const string CONSIGNMENT_NCOLNUMBER_XELEMENT = "ncolNumber";
		public const string CONSIGNMENT_BULKSHIPMENT_XELEMENT = "bulkShipment";
		public const string CONSIGNMENT_CUSTOMCONTROLLED_XELEMENT = "customControlled";
		public const string CONSIGNMENT_TERMSOFPAYMENT_XELEMENT = "termsOfPayment";
		public const string CONSIGNMENT_TOTALNUMBEROFPIECES_XELEMENT = "totalNumberOfPieces";
		/// <summary>
		/// The constant name is plural but its value is the singular pieceLine, as is also the case
		/// for consignment and option; the string, not the constant name, is what the XML carries.
		/// </summary>
		public const string CONSIGNMENT_PIECELINES_XELEMENT = "pieceLine";
		public const string CONSIGNMENTIDENTITY_CONSIGNMENTNUMBER_XELEMENT = "consignmentNumber";
		public const string CONSIGNMENTIDENTITY_CUSTOMERREFERENCE_XELEMENT = "customerReference";
		/// <summary>
		/// CONTACT_NAME_XELEMENT and CONTACTADDRESS_NAME_XELEMENT both hold name, so the same
		/// element name is used for a contact and for an address.
		/// </summary>
		public const string CONTACT_NAME_XELEMENT = "name";
		public const string CONTACT_TELEPHONENUMBER_XELEMENT = "telephoneNumber";
		public const string CONTACT_EMAILADDRESS_XELEMENT = "emailAddress";
		public const string CONTACTADDRESS_NAME_XELEMENT = "name";
		public const string CONTACTADDRESS_ADDRESSLINE1_XELEMENT = "addressLine1";
		public const string CONTACTADDRESS_ADDRESSLINE2_XELEMENT = "addressLine2";
		public const string CONTACTADDRESS_ADDRESSLINE3_XELEMENT = "addressLine3";
		public const string CONTACTADDRESS_TOWN_XELEMENT = "town";
		public const string CONTACTADDRESS_EXACTMATCH_XELEMENT = "exactMatch";
		public const string CONTACTADDRESS_PROVINCE_XELEMENT = "province";
		/// <summary>
		/// A constant name does not always match its value: POSTALCODE holds postcode and
		/// ACCOUNTCOUNTRYCODE holds accountCountry.
		/// </summary>
		public const string CONTACTADDRESS_POSTALCODE_XELEMENT = "postcode";
		public const string CONTACTADDRESS_COUNTRY_XELEMENT = "country";
		public const string CONTACTADDRESS_CONTACTNAME_XELEMENT = "contactName";
		public const string EXPRESSLABELREQUEST_XMLROOT = "labelRequest";
		public const string EXPRESSLABELREQUEST_CONSIGNMENTS_XELEMENT = "consignment";
		public const string PIECE_SEQUENCENUMBERS_XELEMENT = "sequenceNumbers";
		public const string PIECE_PIECEREFERENCE_XELEMENT = "pieceReference";
		public const string PIECELINE_IDENTIFIER_XELEMENT = "identifier";
		public const string PIECELINE_GOODSDESCRIPTION_XELEMENT = "goodsDescription";
		public const string PIECELINE_BARCODEFORCUSTOMER_XELEMENT = "barcodeForCustomer";
		public const string PIECELINE_PIECEMEASUREMENTS_XELEMENT = "pieceMeasurements";
		public const string PIECELINE_PIECES_XELEMENT = "pieces";
		public const string PIECEMEASUREMENT_LENGTH_XELEMENT = "length";
		public const string PIECEMEASUREMENT_WIDTH_XELEMENT = "width";
		public const string PIECEMEASUREMENT_HEIGHT_XELEMENT = "height";
		public const string PIECEMEASUREMENT_WEIGHT_XELEMENT = "weight";
		public const string PRODUCT_LINEOFBUSINESS_XELEMENT = "lineOfBusiness";
		public const string PRODUCT_GROUPID_XELEMENT = "groupId";
		public const string PRODUCT_SUBGROUPID_XELEMENT = "subGroupId";
		public const string PRODUCT_ID_XELEMENT = "id";
		public const string PRODUCT_TYPE_XELEMENT = "type";
		public const string PRODUCT_OPTIONS_XELEMENT = "option";
	}
}
