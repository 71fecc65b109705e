/*
 * Holds the XML element and attribute names, and a few fixed values, for a rate request document
 * whose root element is priceRequest. Regions group the names by part of the request: login and
 * application identification, then a priceCheck block covering sender, delivery and collection
 * time, product with options, account, insurance, payment terms, currency, consignment totals and
 * piece lines with measurements. The class holds only string constants and builds no XML itself.
 * XML names are case-sensitive, so each string must keep its exact spelling and case.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Rate.Request
{
    /// <summary>
    /// Being const, every value is copied into each referencing assembly at compile time, so a
    /// changed value reaches callers only after they are rebuilt.
    /// </summary>
    public static class RequestConstants
    {
        public const string RATEREQUEST_XMLROOT = "priceRequest";
        public const string EXPRESSCONNECT_USERNAME = "EXPRESSCONNECT_USERNAME_PLACEHOLDER";
        public const string EXPRESSCONNECT_PASSWORD = "EXPRESSCONNECT_PASSWORD_PLACEHOLDER";

        #region login

        /// <summary>
        /// These login names are upper case while most other names here are camel case; a change of
        /// case yields a different XML name.
        /// </summary>
        public const string PRICEREQUEST_LOGIN_XELEMENT = "LOGIN";
        public const string LOGIN_COMPANY_XELEMENT = "COMPANY";
        public const string LOGIN_PASSWORD_XELEMENT = "PASSWORD";

        public const string PRICEREQUEST_APPID_XELEMENT = "appId";
        public const string PRICEREQUEST_APPVERSION_XELEMENT = "appVersion";

        /// <summary>
        /// Unlike the _XELEMENT constants, these two are content values rather than element names.
        /// </summary>
        public const string RATEREQUEST_APPID = "PC";
        public const string RATEREQUEST_APPVERSION = "3.2";
        #endregion
        #region pricecheck
        public const string PRICECHECK_XELEMENT = "priceCheck";

        public const string PRICECHECK_RATEID_XELEMENT = "rateId";

        #region sender info
        public const string PRICECHECK_SENDER_XELEMENT = "sender";
        public const string COUNTRY_XELEMENT = "country";
        public const string TOWN_XELEMENT = "town";
        public const string POSTAL_XELEMENT = "postcode";
        #endregion
        #region delivery
        public const string PRICECHECK_DELIVERY_XELEMENT = "delivery";
        /// <summary>
        /// The only attribute name in this class.
        /// </summary>
        public const string ELEMENTWITHATTRIBUTE_FORMAT_XATTRIBUTE = "format";
        public const string PRICECHECK_COLLECTIONDATETIME_XELEMENT = "collectionDateTime";
        /// <summary>
        /// A .NET custom format: yyyy, MM, dd, HH, mm and ss are four-digit year, month, day,
        /// 24-hour hour, minute and second, and T is not a specifier, so it is copied literally.
        /// That gives 19 characters (4+1+2+1+2+1+2+1+2+1+2), with no fractional seconds or offset.
        /// The colon is the culture's time separator, so colons appear only under a culture such as
        /// the invariant one.
        /// </summary>
        public const string COLLECTIONDATETIME_FORMAT = "yyyy-MM-ddTHH:mm:ss";
        #endregion
        #region product
        public const string PRICECHECK_PRODUCT_XELEMENT = "product";
        public const string PRODUCT_ID_XELEMENT = "id";
        public const string PRODUCT_DIVISION_XELEMENT = "division";
        public const string PRODUCT_TYPE_XELEMENT = "type";
        public const string PRODUCT_OPTIONS_XELEMENT = "options";
        public const string PRODUCT_OPTION_XELEMENT = "option";
        public const string PRODUCT_OPTIONCODE_XELEMENT = "optionCode";
        #endregion
        #region account
        public const string PRICECHECK_ACCOUNT_XELEMENT = "account";
        public const string ACCOUNT_ACCOUNTNUMBER_XELEMENT = "accountNumber";
        public const string ACCOUNT_ACCOUNTCOUNTRY_XELEMENT = "accountCountry";
        #endregion
        #region insurance
        public const string PRICECHECK_INSURANCE_XELEMENT = "insurance";
        public const string INSURANCE_INSURANCEVALUE_XELEMENT = "insuranceValue";
        public const string INSURANCE_GOODSVALUE_XELEMENT = "goodsValue";
        #endregion
        public const string PRICECHECK_TERMSOFPAYMENT_XELEMENT = "termsOfPayment";
        public const string PRICECHECK_CURRENCY_XELEMENT = "currency";
        public const string PRICECHECK_PRICEBREAKDOWN_XELEMENT = "priceBreakDown";
        #region consignmentdetails
        public const string PRICECHECK_CONSIGNMENTDETAILS_XELEMENT = "consignmentDetails";
        public const string CONSIGNMENTDETAILS_TOTALWEIGHT_XELEMENT = "totalWeight";
        public const string CONSIGNMENTDETAILS_TOTALVOLUME_XELEMENT = "totalVolume";
        public const string CONSIGNMENTDETAILS_TOTALPIECES_XELEMENT = "totalNumberOfPieces";
        #endregion
        #region pieceline
        public const string PRICECHECK_PIECELINE_XELEMENT = "pieceLine";
        public const string PIECELINE_NUMBEROFPIECES_XELEMENT = "numberOfPieces";
        public const string PIECELINE_MEASUREMENTS_XELEMENT = "pieceMeasurements";
        public const string MEASUREMENTS_LENGTH_XELEMENT = "length";
        public const string MEASUREMENTS_WIDTH_XELEMENT = "width";
        public const string MEASUREMENTS_HEIGHT_XELEMENT = "height";
        public const string MEASUREMENTS_WEIGHT_XELEMENT = "weight";
        public const string PIECELINE_PALLET_XELEMENT = "pallet";
        #endregion
        #endregion

        #region constant stuff
        /// <summary>
        /// Opening and closing delimiters of an XML CDATA section; text between them is not parsed
        /// as markup, but text that itself contains ]]&gt; ends the section early.
        /// </summary>
        public const string CDATA_PREFIX = "<![CDATA[";
        public const string CDATA_SUFFIX = "]]>";
        #endregion
    }
}
