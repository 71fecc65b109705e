using System;

namespace PriraVik.Desktop.Import.ODBCDatabase.Models
{
    /// <summary>
    /// Database Connectoin Type
    /// </summary>
    [Serializable]
    public class DataProviderType
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DataProviderType()
        {
            // New providers quote strings and dates with a single quote, use "[" as table
            // qualifier and start with an empty, not null, keyword list.
            DatabaseID = null;
            InsertDate = null;
            Name = "";
            Driver = "";
            DateFormat = "";
            DateEncloser = "'";
            NumericEncloser = "";
            BoolEncloser = "";
            StringEncloser = "'";
            // Field names get both table and schema qualifiers by default; update and insert are
            // allowed, stored procedures are not.
            TableNameRequiredOnFields = true;
            UpdateAllowed = true;
            InsertAllowed = true;
            StoredProcedureAllowed = false;
            ProviderGUID = "";
            TableQualifier = "[";
            DriverKeyWords = new string[0];
            // Two values split by '|', true first, e.g. "Y|N" gives TrueValue "Y" and FalseValue
            // "N".
            BoolFormat = "true|false";
            SemiColonOnEnd = true;
            SchemaNameRequiredOnFields = true;
        }

        /// <summary>
        /// Insert Date
        /// </summary>
        public DateTime? InsertDate { get; set; }
        /// <summary>
        /// Id
        /// </summary>
        public int? DatabaseID { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Driver
        /// </summary>
        public string Driver { get; set; }
        /// <summary>
        /// DateFormat
        /// </summary>
        public string DateFormat { get; set; }
        /// <summary>
        /// DateEncloser
        /// </summary>
        public string DateEncloser { get; set; }
        /// <summary>
        /// NumericEncloser
        /// </summary>
        public string NumericEncloser { get; set; }
        /// <summary>
        /// BoolEncloser
        /// </summary>
        public string BoolEncloser { get; set; }
        /// <summary>
        /// StringEncloser
        /// </summary>
        public string StringEncloser { get; set; }
        /// <summary>
        /// TableName Needed on Fields
        /// </summary>
        public bool TableNameRequiredOnFields { get; set; }
        /// <summary>
        /// Update Allowed
        /// </summary>
        public bool UpdateAllowed { get; set; }
        /// <summary>
        /// Insert Allowed
        /// </summary>
        public bool InsertAllowed { get; set; }
        /// <summary>
        /// StoredProcedures allowed
        /// </summary>
        public bool StoredProcedureAllowed { get; set; }
        /// <summary>
        /// GUID of the related Data Provider
        /// </summary>
        public string ProviderGUID { get; set; }

        /// <summary>
        /// Table Qualifiers if any
        /// </summary>
        public string TableQualifier { get; set; }

        /// <summary>
        /// Unsupported Keywords
        /// </summary>
        public string[] DriverKeyWords { get; set; }

        /// <summary>
        /// Format for bool type fields
        /// </summary>
        public string BoolFormat { get; set; }

        /// <summary>
        /// Semi Colon on End of SQL
        /// </summary>
        public bool SemiColonOnEnd { get; set; }

        /// <summary>
        /// Schema name Needed on Fields
        /// </summary>
        public bool SchemaNameRequiredOnFields { get; set; }

        /// <summary>
        /// True Value to format
        /// </summary>
        public string TrueValue
        {
            get
            {
                // Null or blank BoolFormat gives "true"; otherwise the text before the first '|'
                // is used, trimmed, so "1" alone gives "1".
                if (BoolFormat == null || BoolFormat.Trim() == "")
                {
                    return "true";
                }
                else
                {
                    var format = BoolFormat.Split('|');
                    if (format.Length > 0)
                    {
                        return format[0].Trim();
                    }
                    else
                    {
                        return "true";
                    }
                }
            }
        }
        /// <summary>
        /// False Value to format
        /// </summary>
        public string FalseValue
        {
            get
            {
                // Null or blank BoolFormat, or one without a '|', gives "false"; " 1 | 0 " gives
                // "0". Parts after the second are ignored.
                if (BoolFormat == null || BoolFormat.Trim() == "")
                {
                    return "false";
                }
                else
                {
                    var format = BoolFormat.Split('|');
                    if (format.Length > 1)
                    {
                        return format[1].Trim();
                    }
                    else
                    {
                        return "false";
                    }
                }
            }
        }
    }
}
