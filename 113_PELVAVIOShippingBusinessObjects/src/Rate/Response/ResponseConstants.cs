/*
 * Names the XML elements read from a rate response document whose root element is document. One
 * group covers errors: brokenRule entries with rate ID, message type, code and description, plus
 * runtimeError and parseError with reason, source text, line and position names. The other group
 * covers success: priceResponse with ratedServices, where each ratedService carries product and
 * options, prices with and without VAT, VAT amount, estimated arrival, call cut-off times and
 * charge elements.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Rate.Response
{
    public static class ResponseConstants
    {
        public const string DOCUMENT_XMLROOT = "document";
        public const string RATERESPONSE_REQUESTID_XELEMENT = "requestId";
        #region error-related stuff
        public const string RATERESPONSE_ERRORS_XELEMENT = "errors";
        public const string RATERESPONSE_BROKENRULE_XELEMENT = "brokenRule";
        /// <summary>
        /// Same text as RATEDSERVICES_RATEID_XELEMENT; which one applies depends only on the parent
        /// element it is looked up under.
        /// </summary>
        public const string BROKENRULE_RATEID_XELEMENT = "rateId";
        public const string BROKENRULE_MESSAGETYPE_XELEMENT = "messageType";
        public const string BROKENRULE_CODE_XELEMENT = "code";
        public const string BROKENRULE_DESCRIPTION_XELEMENT = "description";
        public const string RATERESPONSE_RUNTTIMEERROR_XELEMENT = "runtimeError";
        public const string RATERESPONSE_PARSEERROR_XELEMENT = "parseError";
        public const string ERRORREASON_XELEMENT = "errorReason";
        /// <summary>
        /// The XML name is the value errorSrcText, not the identifier's wording; this holds for
        /// every constant here.
        /// </summary>
        public const string ERRORTEXT_XELEMENT = "errorSrcText";
        public const string PARSEERROR_ERRORLINE_XELEMENT = "errorLine";
        /// <summary>
        /// Note the lower-case p in errorLinepos; XML name matching is case-sensitive.
        /// </summary>
        public const string PARSEERROR_ERRORLINEPOS_XELEMENT = "errorLinepos";
        #endregion
        #region success parent
        public const string RATERESPONSE_PRICERESPONSE_XELEMENT = "priceResponse";
        public const string PRICERESPONSE_RATEDSERVICES_XELEMENT = "ratedServices";
        public const string RATEDSERVICES_RATEID_XELEMENT = "rateId";
        public const string RATEDSERVICES_CURRENCY_XELEMENT = "currency";
        #region
        public const string RATEDSERVICES_RATEDSVC_XELEMENT = "ratedService";
        public const string RATEDSVC_PRODUCT_XELEMENT = "product";
        /// <summary>
        /// Same identifier and value as PRODUCT_ID_XELEMENT in the rate request constants, but a
        /// separate constant in another namespace.
        /// </summary>
        public const string PRODUCT_ID_XELEMENT = "id";
        public const string PRODUCT_PRODUCTDESC_XELEMENT = "productDesc";
        public const string PRODUCT_OPTIONS_XELEMENT = "options";
        public const string OPTIONS_OPTION_XELEMENT = "option";
        public const string OPTION_OPTIONCODE_XELEMENT = "optionCode";
        public const string OPTION_OPTIONDESC_XELEMENT = "optionDesc";
        public const string RATEDSVC_TOTALPRICE_XELEMENT = "totalPrice";
        public const string RATEDSVC_TOTALPRICEEXCLUDEVAT_XELEMENT = "totalPriceExclVat";
        public const string RATEDSVC_VATAMOUT_XELEMENT = "vatAmount";
        public const string RATEDSVC_ESTTOA_XELEMENT = "estimatedTimeOfArrival";
        #region callcutofftimes
        public const string RATEDSVC_SVCCALLCUTOFF_XELEMENT = "serviceCallCutOffTimes";
        public const string SVCCALLCUTOFF_DATETIME_XELEMENT = "callCutOffDateAndTime";
        public const string SVCCALLCUTOFF_START_XELEMENT = "icaStartDateAndTime";
        public const string SVCCALLCUTOFF_END_XELEMENT = "icaEndDateAndTime";
        #endregion
        #region chargeelements
        public const string RATEDSVC_CHARGELEMENTS_XELEMENT = "chargeElements";
        public const string CHARGELEMENTES_CHGELEMENT_XELEMENT = "chargeElement";
        public const string CHGELEMENT_CHARGEITEM_XELEMENT = "chargeItem";
        public const string CHGELEMENT_CHARGECATEGORY_XELEMENT = "chargeCategory";
        public const string CHGELEMENT_CHARGECODE_XELEMENT = "chargeCode";
        /// <summary>
        /// Also the text of BROKENRULE_DESCRIPTION_XELEMENT.
        /// </summary>
        public const string CHGELEMENT_DESCRIPTION_XELEMENT = "description";
        public const string CHGELEMENT_CHARGEVALUE_XELEMENT = "chargeValue";
        public const string CHGELEMENT_VATINDICATOR_XELEMENT = "vatIndicator";
        #endregion
        #endregion
        #endregion
    }
}
