/*
 * Holds the XML element and attribute names for a request document whose root is ESHIPPER, with
 * names for its LOGIN, CONSIGNMENTBATCH and ACTIVITY elements. Activity names (CREATE, SHIP, RATE,
 * BOOK, PRINT) and print document names sit alongside the consignment-batch names: sender with
 * collection and contact details, and consignments with a reference and a DETAILS block. That
 * block covers receiver, delivery, totals, values, service, options, hazardous data and packages
 * with articles. Every element name here is upper case and the one attribute is mixed case; XML
 * names are case-sensitive, so each must match exactly.
 */
namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Constants
{
    /// <summary>
    /// Shares its class name with the rate request constants in another namespace, so a file
    /// importing both namespaces gets an ambiguous reference unless it qualifies or aliases one.
    /// Being const, the values are compiled into callers, so changes need those callers rebuilt.
    /// </summary>
    public static class RequestConstants
    {
        /// <summary>
        /// Four activity names; ACTIVITY_PRINT_XELEMENT in the print region below is a fifth.
        /// </summary>
        public const string ACTIVITY_CREATE_XELEMENT = "CREATE";
        public const string ACTIVITY_SHIP_XELEMENT = "SHIP";
        public const string ACTIVITY_RATE_XELEMENT = "RATE";
        public const string ACTIVITY_BOOK_XELEMENT = "BOOK";
        #region expressconnectrequest
        public const string EXPRESSCONNECTREQUEST_XMLROOT = "ESHIPPER";                

        /// <summary>
        /// Same text as PRICEREQUEST_LOGIN_XELEMENT in the rate request constants, and COMPANY and
        /// PASSWORD match there too; APPID and APPVERSION here are upper case, unlike appId and
        /// appVersion there.
        /// </summary>
        public const string EXPRESSCONNECTREQUEST_LOGIN_XELEMENT = "LOGIN";
        public const string EXPRESSCONNECTREQUEST_CONSIGNMENTBATCH_XELEMENT = "CONSIGNMENTBATCH";
        public const string EXPRESSCONNECTREQUEST_ACTIVITY_XELEMENT = "ACTIVITY";        
        #endregion
        #region login
        public const string LOGIN_COMPANY_XELEMENT = "COMPANY";
        public const string LOGIN_APPID_XELEMENT = "APPID";
        public const string LOGIN_PASSWORD_XELEMENT = "PASSWORD";
        public const string LOGIN_APPVERSION_XELEMENT = "APPVERSION";
        #endregion
        #region activity
        #region print
        public const string ACTIVITY_PRINT_XELEMENT = "PRINT";
        #region printoptions
        public const string ACTIVITYPRINT_CONNOTE_XELEMENT = "CONNOTE";
        public const string ACTIVITYPRINT_LABEL_XELEMENT = "LABEL";
        public const string ACTIVITYPRINT_MANIFEST_XELEMENT = "MANIFEST";
        public const string ACTIVITYPRINT_INVOICE_XELEMENT = "INVOICE";
        #endregion
        #region connote/label
        /// <summary>
        /// Grouped with the CONNOTE and LABEL print names, while EMAILTO and EMAILFROM below are
        /// grouped with MANIFEST and INVOICE.
        /// </summary>
        public const string ACTIVITYPRINT_REQUIRED_XELEMENT = "REQUIRED";
        #endregion
        #region maniest/invoice
        public const string ACTIVITYPRINT_EMAILTO_XELEMENT = "EMAILTO";
        public const string ACTIVITYPRINT_EMAILFROM_XELEMENT = "EMAILFROM";
        #endregion
        #endregion
        #region request                
        /// <summary>
        /// The _XELEMENTOPTION suffix sets these apart from the _XELEMENT names. Yet
        /// DETAILS_CONNUMBER_XELEMENT, CONSIGNMENT_CONREF_XELEMENT and
        /// CONSIGNMENTBATCH_GROUPCODE_XELEMENT hold the same three strings, so which constant is
        /// used changes nothing in the output.
        /// </summary>
        public const string ACTIVITYREQUEST_CONNUMBER_XELEMENTOPTION = "CONNUMBER";
        public const string ACTIVITYREQUEST_CONREF_XELEMENTOPTION = "CONREF";
        public const string ACTIVITYREQUEST_GROUPCODE_XELEMENTOPTION = "GROUPCODE";
        /// <summary>
        /// The only attribute name here and the only mixed-case string; attribute names are
        /// case-sensitive as well.
        /// </summary>
        public const string ACTIVITYREQUEST_REFERENCETYPE_XATTRIBUTE = "ReferenceType";
        #endregion
        #endregion
        #region consignmentbatch
        public const string CONSIGNMENTBATCH_GROUPCODE_XELEMENT = "GROUPCODE";
        public const string CONSIGNMENTBATCH_SENDER_XELEMENT = "SENDER";
        public const string CONSIGNMENTBATCH_CONSIGNMENT_XELEMENT = "CONSIGNMENT";
        #region consignment
        public const string CONSIGNMENT_CONREF_XELEMENT = "CONREF";
        public const string CONSIGNMENT_DETAILS_XELEMENT = "DETAILS";
        #endregion
        #region senderinfo
        public const string SENDER_COLLECTION_XELEMENT = "COLLECTION";
        #region collectioninfo
        public const string COLLECTION_COLLECTIONADDRESS_XELEMENT = "COLLECTIONADDRESS";
        public const string COLLECTION_SHIPDATE_XELEMENT = "SHIPDATE";
        public const string COLLECTION_PREFCOLLECTTIME_XELEMENT = "PREFCOLLECTTIME";
        public const string COLLECTION_ALTCOLLECTTIME_XELEMENT = "ALTCOLLECTTIME";
        public const string COLLECTION_COLLINSTRUCTIONS_XELEMENT = "COLLINSTRUCTIONS";
        /// <summary>
        /// FROM and TO carry a COLLECTTIME_ prefix rather than either full collect-time name above,
        /// so one pair of constants serves both.
        /// </summary>
        public const string COLLECTTIME_FROM_XELEMENT = "FROM";
        public const string COLLECTTIME_TO_XELEMENT = "TO";
        #endregion
        #region contact info
        /// <summary>
        /// The CONTACT_ names carry no parent prefix, so one set of strings can name the children
        /// of any element that uses them.
        /// </summary>
        public const string CONTACT_COMPANYNAME_XELEMENT = "COMPANYNAME";
        public const string CONTACT_STREETADDRESS1_XELEMENT = "STREETADDRESS1";
        public const string CONTACT_STREETADDRESS2_XELEMENT = "STREETADDRESS2";
        public const string CONTACT_STREETADDRESS3_XELEMENT = "STREETADDRESS3";
        #region locationinformation
        public const string CONTACT_CITY_XELEMENT = "CITY";
        public const string CONTACT_PROVINCE_XELEMENT = "PROVINCE";
        #endregion
        public const string CONTACT_POSTCODE_XELEMENT = "POSTCODE";
        public const string CONTACT_COUNTRY_XELEMENT = "COUNTRY";
        public const string CONTACT_COUNTRYCODE_XELEMENT = "COUNTRYCODE";
        public const string CONTACT_ACCOUNT_XELEMENT = "ACCOUNT";
        public const string CONTACT_VAT_XELEMENT = "VAT";
        #region contactdetails
        public const string CONTACT_CONTACTNAME_XELEMENT = "CONTACTNAME";
        public const string CONTACT_CONTACTDIALCODE_XELEMENT = "CONTACTDIALCODE";
        public const string CONTACT_CONTACTTELEPHONE_XELEMENT = "CONTACTTELEPHONE";
        public const string CONTACT_CONTACTEMAIL_XELEMENT = "CONTACTEMAIL";
        #endregion
        #endregion
        #endregion
        #endregion
        #region details
        public const string DETAILS_RECEIVER_XELEMENT = "RECEIVER";
        public const string DETAILS_DELIVERY_XELEMENT = "DELIVERY";
        public const string DETAILS_CONNUMBER_XELEMENT = "CONNUMBER";
        public const string DETAILS_CUSTOMERREF_XELEMENT = "CUSTOMERREF";
        public const string DETAILS_CONTYPE_XELEMENT = "CONTYPE";
        public const string DETAILS_PAYMENTIND_XELEMENT = "PAYMENTIND";
        /// <summary>
        /// ITEMS appears three times in this class (DETAILS_, PACKAGE_, ARTICLEBASE_), DESCRIPTION
        /// three times, and WEIGHT and COUNTRY twice each. The string alone never tells which level
        /// an element belongs to; only its parent element does.
        /// </summary>
        public const string DETAILS_ITEMS_XELEMENT = "ITEMS";
        public const string DETAILS_TOTALWEIGHT_XELEMENT = "TOTALWEIGHT";
        public const string DETAILS_TOTALVOLUME_XELEMENT = "TOTALVOLUME";
        public const string DETAILS_CURRENCY_XELEMENT = "CURRENCY";
        public const string DETAILS_GOODSVALUE_XELEMENT = "GOODSVALUE";
        public const string DETAILS_INSURANCEVALUE_XELEMENT = "INSURANCEVALUE";
        /// <summary>
        /// A separate element from DETAILS_CURRENCY_XELEMENT, so the insurance value's currency is
        /// named on its own.
        /// </summary>
        public const string DETAILS_INSURANCECURRENCY_XELEMENT = "INSURANCECURRENCY";
        public const string DETAILS_DIVISION_XELEMENT = "DIVISION";
        public const string DETAILS_SERVICE_XELEMENT = "SERVICE";
        public const string DETAILS_OPTION_XELEMENT = "OPTION";
        public const string DETAILS_DESCRIPTION_XELEMENT = "DESCRIPTION";
        public const string DETAILS_DELIVERYINST_XELEMENT = "DELIVERYINST";
        public const string DETAILS_HAZARDOUS_XELEMENT = "HAZARDOUS";
        public const string DETAILS_UNNUMBER_XELEMENT = "UNNUMBER";
        public const string DETAILS_PACKINGGROUP_XELEMENT = "PACKINGGROUP";
        public const string DETAILS_PACKAGE_XELEMENT = "PACKAGE";
        #endregion
        #region package

        public const string PACKAGE_ITEMS_XELEMENT = "ITEMS";
        public const string PACKAGE_DESCRIPTION_XELEMENT = "DESCRIPTION";
        public const string PACKAGE_LENGTH_XELEMENT = "LENGTH";
        public const string PACKAGE_HEIGHT_XELEMENT = "HEIGHT";
        public const string PACKAGE_WIDTH_XELEMENT = "WIDTH";
        public const string PACKAGE_WEIGHT_XELEMENT = "WEIGHT";
        public const string PACKAGE_ARTICLE_XELEMENT = "ARTICLE";
        #region article
        /// <summary>
        /// Article child names use two prefixes, ARTICLE_ and ARTICLEBASE_; both are plain strings
        /// and mix freely under ARTICLE.
        /// </summary>
        public const string ARTICLE_WEIGHT_XELEMENT = "WEIGHT";
        public const string ARTICLE_COUNTRY_XELEMENT = "COUNTRY";
        public const string ARTICLEBASE_ITEMS_XELEMENT = "ITEMS";
        public const string ARTICLEBASE_DESCRIPTION_XELEMENT = "DESCRIPTION";
        public const string ARTICLEBASE_INVOICEVALUE_XELEMENT = "INVOICEVALUE";
        public const string ARTICLEBASE_INVOICEDESC_XELEMENT = "INVOICEDESC";
        public const string ARTICLEBASE_HTS_XELEMENT = "HTS";
        #endregion
        #endregion
    }
}
