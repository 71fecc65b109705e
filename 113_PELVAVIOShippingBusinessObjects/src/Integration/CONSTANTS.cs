/*
 * Holds the fixed string keys used by the shipping integration code. These cover import and export
 * type identifiers, the grouping ID for wizard mappings, keys for values passed between steps,
 * event group names and commercial invoice labels. The quick-create classes in this namespace
 * write GROUPING_ID, GROUP_ADDRESS_IMPORT and ShippingImportArticles into the wizard records and
 * mapping payloads they create. Those strings therefore tie each stored mapping to the import it
 * runs.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.Integration
{
    /// <summary>
    /// Every member is const, so C# copies each value into the compiled code of every caller.
    /// Changing a value means rebuilding those callers, and wizard records already inserted with
    /// the old string keep it.
    /// </summary>
    public class CONSTANTS
    {
        public const string TEMPLATE_MERGE_PROVIDER = "pelvavio_template_mergeprovider_20191106";
        public const string BATCH_ARTICLE_IMPORT = "pelvavio_batch_article_import";
        public const string BATCH_PACKAGE_IMPORT = "pelvavio_batch_package_import";
        /// <summary>
        /// LinkImportRalriNia passes this one constant as both the action's ImportGUID and the
        /// published sub-mapping's IntegrationTypeGuid, so the action and its mapping always carry
        /// the same key.
        /// </summary>
        public const string GROUP_ADDRESS_IMPORT = "pelvavio_batch_address_group_import";
        /// <summary>
        /// Set as IntegrationGroupingID on the sub-mappings published by both quick-create classes
        /// in this namespace, which places address and article mappings in one group.
        /// </summary>
        public const string GROUPING_ID = "PELVAVIO_SHIPPING_GROUP";

        public const string ShippingImport = "PELVAVIO_Shipping_Import";
        public const string ShippingImportGroupFull = "PELVAVIO_FULL_GROUP_SHIPMENT_IMPORT";
        public const string ShippingImportPackages = "PELVAVIO_Shipping_Import_Packages";
        /// <summary>
        /// LinkQuickImportArticles uses this as both the action's ImportGUID and the sub-mapping's
        /// IntegrationTypeGuid.
        /// </summary>
        public const string ShippingImportArticles = "PELVAVIO_Shipping_Import_Articles";
        public const string BatchRatingImport = "PELVAVIO_Rating_BatchImport";
        public const string BatchImport = "PELVAVIO_Shipping_BatchImport";
        public const string BATCH_IMPORT_OVERWRITE = "PELVAVIO_SHIPPING_BATCH_IMPORT_OVERWRITE";
        public const string BatchExport = "PELVAVIO_SHIPPING_BATCH_EXPORT";
        public const string BATCHT_TEMPLATE_IMPORT = "PELVAVIO_SHIPPING_BATCH_TEMPALTE_IMPORT";
        public const string DeleteExport = "PELVAVIO_Shipping_Delete_Export";
        public const string ShippingExport = "PELVAVIO_Shipping_Export";

        public const string NOTIMPORTABLE = "NOTIMPORTABLE";

        /// <summary>
        /// Each of these keys has a value equal to its own name, so code can pass either the
        /// constant or the literal text.
        /// </summary>
        public const string TEMPLATE_NAME = "TEMPLATE_NAME";
        public const string TEMPLATE_ID = "TEMPLATE_ID";
        public const string PACKAGES_TO_PRINT = "PACKAGES_TO_PRINT";
        public const string METHOD_NAME = "METHOD_NAME";

        public const string LINK_CANCEL_REDIRECT_TO_HOLD = "link_cancel_redirect_to_hold";


        public const string EDI_PROVIDER_NAME = "EDI_PROVIDER_NAME";
        public const string EDI_PROVIDER_OBJECT = "EDI_PROVIDER_NAME";
        public const string EDI_LINE = "EDI_LINE_ITEM";
        public const string ADDRESS_TYPE = "ADDRESS_TYPE";
        public const string ACCOUNT_NUMBER = "ACCOUNT_NUMBER";
        public const string REPLY_OBJECT = "REPLY_OBJECT";
        public const string FILE_NAME = "FILE_NAME";
        public const string PRINTER = "PRINTER";
        public const string PRINT_REQUEST_LIST = "PRINT_REQUEST_LISTS";
        public const string DOCUMENT_TYPE = "DOCUMENT_TYPE";
        public const string EXPRESS_LABEL_REQUEST = "EXPRESS_LABLE_REQUEST";
        public const string EXPRESS_LABEL_REPLY = "EXPRESS_LABEL_REPLY";
        public const string CANCELED_BY_INTEGRATION = "canceled by integration";
        public const string VALIDATION_RESPONSE = "VALIDATION_RESPONSE";
        public const string EDI_UPLOAD_RESPONSE = "EDI_UPLOAD_STATUS";
        public const string SHIPMENT_OBJECT = "SHIPMENT_OBJECT";

        /// <summary>
        /// These group and sub-group names are mixed-case phrases with spaces rather than
        /// upper-case identifiers, so any match against them has to use the exact spelling and
        /// spacing.
        /// </summary>
        public const String EventGroupCommon = "PELVAVIO Shipping Common";
        public const String EventGroup = "PELVAVIO Shipping Advanced";
        public const String EventSubGroupBefore = "Before";
        public const String EventSubGroupAfter = "After";



        public const string ImagePackPath = "";
        /// <summary>
        /// The commercial invoice labels are readable phrases. Default .NET string equality and
        /// dictionary keys compare ordinally, so a lookup by one of them must match case and
        /// spacing exactly.
        /// </summary>
        public const string COMMERCIALINVOICE = "Commercial invoice";
        public const string COMMERCIALINVOICE_INVOICETEXTCODE = "Invoice Text";
        public const string COMMERCIALINVOICE_HEADING = "Heading";
        public const string COMMERCIALINVOICE_SIGNED = "Signed";
        public const string COMMERCIALINVOICE_TITLE = "Title";
        public const string COMMERCIALINVOICE_INCOTERMS = "Inco Terms";
        public const string COMMERCIALINVOICE_REASONFOREXPORT = "Reason for export";        
        public const string COMMERCIALINVOICE_INVOICENUMBER = "Invoice number";  
        public const string COMMERCIALINVOICE_PONUMBER = "Purchase order number";  
        public const string COMMERCIALINVOICE_DISCOUNT = "Discount amount";
        public const string COMMERCIALINVOICE_INVOICESUBTOTAL = "Invoice subtotal";
        public const string COMMERCIALINVOICE_FREIGHTCHARGES = "Freight charges";
        public const string COMMERCIALINVOICE_INSURANCECHARGES = "Insurance charges";
        public const string COMMERCIALINVOICE_OTHERCHARGES = "Other charges";
        public const string COMMERCIALINVOICE_INVOICETOTAL = "Invoice total";





    }
}
