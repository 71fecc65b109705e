/*
 * Holds one rule that maps a search key, multi code, form ID, service base, package type and
 * handling key to a product index, with a database ID and a management mode that starts as
 * Algorithm. Validate requires all seven string fields and reports each one that is missing.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    public class ProductIndexMapping
    {
        [Description("Database ID")]
        public int? DatabaseID { get; set; }
        [Description("Management Mode")]
        public ProductIndexMappingType ManagementMode { get; set; }
        [Description("Search Key")]
        public string SearchKey { get; set; }
        [Description("Multi Code")]
        public string MultiCode { get; set; }
        [Description("Form ID")]
        public string FormID { get; set; }
        [Description("Service Base")]
        public string ServiceBase { get; set; }
        [Description("Packaging Type Code")]
        public string PackageType { get; set; }
        [Description("Handling Key")]
        public string HandlingKey { get; set; }
        [Description("Product Index")]
        public string ProductIndex { get; set; }

        public ProductIndexMapping()
        {
            DatabaseID = null;
            ManagementMode = ProductIndexMappingType.Algorithm;
            SearchKey = "";
            MultiCode = "";
            FormID = "";
            ServiceBase = "";
            PackageType = "";
            HandlingKey = "";
            ProductIndex = "";
        }

        /// <summary>
        /// Returns an empty string when valid; otherwise one message per blank or whitespace-only
        /// field, each ending in a line feed rather than Environment.NewLine. DatabaseID and
        /// ManagementMode are not checked, so a new, unsaved mapping passes once its strings are
        /// filled.
        /// </summary>
        public string Validate()
        {
            string errors = "";
            if (ProductIndex == null || ProductIndex.Trim() == "") errors += "Product index is required.\n";
            if (SearchKey == null || SearchKey.Trim() == "") errors += "Search Key is required.\n";
            if (MultiCode == null || MultiCode.Trim() == "") errors += "Multi Code is required.\n";
            if (FormID == null || FormID.Trim() == "") errors += "Form ID is required.\n";
            if (ServiceBase == null || ServiceBase.Trim() == "") errors += "Service Base is required.\n";
            if (PackageType == null || PackageType.Trim() == "") errors += "Package Type is required.\n";
            if (HandlingKey == null || HandlingKey.Trim() == "") errors += "Handling Key is required.\n";
            return errors;
        }
    }
}
