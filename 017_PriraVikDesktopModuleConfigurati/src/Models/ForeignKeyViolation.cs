/*
 * Holds the description of one foreign-key constraint. It is built either from nineteen separate
 * values, from a nineteen-column DataRow, or from a SQL Server or SQL Server Compact data reader
 * that fills only five of the properties. Value equality compares all nineteen properties,
 * including the two private ones. Objects built by the reader constructors therefore match on
 * their five filled fields plus the defaults left in the rest. The == and != operators go through
 * the same comparison.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Diagnostics.CodeAnalysis;

namespace PriraVik.Desktop.ModuleConfigurationRepair.Models
{
    public class ForeignKeyViolation : IEquatable<ForeignKeyViolation>
    {
        /// <summary>
        /// Basic constructor. Populates the object during the DataTable.Select chain.
        /// </summary>
        public ForeignKeyViolation(string cONSTRAINT_CATALOG,
                                   string cONSTRAINT_SCHEMA,
                                   string cONSTRAINT_NAME,
                                   string tABLE_CATALOG,
                                   string tABLE_SCHEMA,
                                   string tABLE_NAME,
                                   string cONSTRAINT_TYPE,
                                   bool iS_DEFERRABLE,
                                   bool iNITIALLY_DEFERRED,
                                   int fKEY_ID,
                                   string fKEY_FROM_COLUMN,
                                   int fKEY_FROM_ORDINAL_POSITION,
                                   string fKEY_TO_CATALOG,
                                   string fKEY_TO_SCHEMA,
                                   string fKEY_TO_TABLE,
                                   string fKEY_TO_COLUMN,
                                   string fKEY_ON_UPDATE,
                                   string fKEY_ON_DELETE,
                                   string fKEY_MATCH)
        {
            // Each argument is stored as given, with no validation, so a null string stays null
            // and later compares equal only to another null.
            CONSTRAINT_CATALOG = cONSTRAINT_CATALOG;
            CONSTRAINT_SCHEMA = cONSTRAINT_SCHEMA;
            CONSTRAINT_NAME = cONSTRAINT_NAME;
            TABLE_CATALOG = tABLE_CATALOG;
            TABLE_SCHEMA = tABLE_SCHEMA;
            TABLE_NAME = tABLE_NAME;
            CONSTRAINT_TYPE = cONSTRAINT_TYPE;
            IS_DEFERRABLE = iS_DEFERRABLE;
            INITIALLY_DEFERRED = iNITIALLY_DEFERRED;
            FKEY_ID = fKEY_ID;
            FKEY_FROM_COLUMN = fKEY_FROM_COLUMN;
            FKEY_FROM_ORDINAL_POSITION = fKEY_FROM_ORDINAL_POSITION;
            FKEY_TO_CATALOG = fKEY_TO_CATALOG;
            FKEY_TO_SCHEMA = fKEY_TO_SCHEMA;
            FKEY_TO_TABLE = fKEY_TO_TABLE;
            FKEY_TO_COLUMN = fKEY_TO_COLUMN;
            FKEY_ON_UPDATE = fKEY_ON_UPDATE;
            FKEY_ON_DELETE = fKEY_ON_DELETE;
            FKEY_MATCH = fKEY_MATCH;
        }

        /// <summary>
        /// Constructor for objects created via code.
        /// </summary>
        /// <param name="dataRow">DataRow object that is passed in by the foreign key method.</param>
        public ForeignKeyViolation(DataRow dataRow)
        {
            // Columns are read by position, so the row's column order must match this sequence
            // exactly: 0–2 constraint, 3–5 table, 6 type, 7–8 deferral flags, 9–11 key id and
            // source column, 12–15 target, 16–18 rules. A DBNull in a string column becomes an
            // empty string through ToString.
            CONSTRAINT_CATALOG = dataRow[0].ToString();
            CONSTRAINT_SCHEMA = dataRow[1].ToString();
            CONSTRAINT_NAME = dataRow[2].ToString();

            TABLE_CATALOG = dataRow[3].ToString();
            TABLE_SCHEMA = dataRow[4].ToString();
            TABLE_NAME = dataRow[5].ToString();

            CONSTRAINT_TYPE = dataRow[6].ToString();

            // Convert.ToBoolean accepts a bool or the strings "True" and "False". A DBNull here
            // throws InvalidCastException, so these two columns must be non-null.
            IS_DEFERRABLE = Convert.ToBoolean(dataRow[7]);
            INITIALLY_DEFERRED = Convert.ToBoolean(dataRow[8]);

            // Integer columns follow the same rule: a DBNull throws InvalidCastException, and a
            // non-numeric string throws FormatException.
            FKEY_ID = Convert.ToInt32(dataRow[9]);

            FKEY_FROM_COLUMN = dataRow[10].ToString();
            FKEY_FROM_ORDINAL_POSITION = Convert.ToInt32(dataRow[11]);

            FKEY_TO_CATALOG = dataRow[12].ToString();
            FKEY_TO_SCHEMA = dataRow[13].ToString();
            FKEY_TO_TABLE = dataRow[14].ToString();
            FKEY_TO_COLUMN = dataRow[15].ToString();

            FKEY_ON_UPDATE = dataRow[16].ToString();
            FKEY_ON_DELETE = dataRow[17].ToString();
            FKEY_MATCH = dataRow[18].ToString();
        }

        /// <summary>
        /// Fills only five properties; the rest keep null, false or 0. Here the table catalog comes
        /// from ordinal 6, while the SqlDataReader overload reads ordinal 4, so the query behind
        /// each reader decides the layout. Ordinals 4 and 5 are not read.
        /// </summary>
        public ForeignKeyViolation(SqlCeDataReader reader)
        {
            CONSTRAINT_CATALOG = reader[0].ToString();
            CONSTRAINT_SCHEMA = reader[1].ToString();
            TABLE_NAME = reader[2].ToString();
            CONSTRAINT_NAME = reader[3].ToString();
            TABLE_CATALOG = reader[6].ToString();
        }
        /// <summary>
        /// Reads the same five properties from a SqlDataReader, with the table catalog at ordinal
        /// 4. A DBNull value yields an empty string, not null.
        /// </summary>
        public ForeignKeyViolation(SqlDataReader reader)
        {
            CONSTRAINT_CATALOG = reader[0].ToString();
            CONSTRAINT_SCHEMA = reader[1].ToString();
            TABLE_NAME = reader[2].ToString();
            CONSTRAINT_NAME = reader[3].ToString();
            TABLE_CATALOG = reader[4].ToString();
        }
        public string CONSTRAINT_CATALOG { get; set; }
        public string CONSTRAINT_SCHEMA { get; set; }
        public string CONSTRAINT_NAME { get; set; }

        public string TABLE_CATALOG { get; set; }
        public string TABLE_SCHEMA { get; set; }
        public string TABLE_NAME { get; set; }

        public string CONSTRAINT_TYPE { get; set; }

        public bool IS_DEFERRABLE { get; set; }
        public bool INITIALLY_DEFERRED { get; set; }

        /// <summary>
        /// Private, so callers cannot read it, yet it still takes part in Equals: two objects
        /// differing only here compare unequal.
        /// </summary>
        int FKEY_ID { get; set; }

        public string FKEY_FROM_COLUMN { get; set; }
        int FKEY_FROM_ORDINAL_POSITION { get; set; }

        public string FKEY_TO_CATALOG { get; set; }
        public string FKEY_TO_SCHEMA { get; set; }
        public string FKEY_TO_TABLE { get; set; }
        public string FKEY_TO_COLUMN { get; set; }

        public string FKEY_ON_UPDATE { get; set; }
        public string FKEY_ON_DELETE { get; set; }
        public string FKEY_MATCH { get; set; }
        /// <summary>
        /// A null, or an object of another type, becomes null through the as cast, so the typed
        /// overload returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as ForeignKeyViolation);
        }

        /// <summary>
        /// Strings are compared with ==, which is ordinal and case-sensitive, so "Orders" and
        /// "orders" differ.
        /// </summary>
        public bool Equals(ForeignKeyViolation other)
        {
            return (object)other != null &&
                   CONSTRAINT_CATALOG == other.CONSTRAINT_CATALOG &&
                   CONSTRAINT_SCHEMA == other.CONSTRAINT_SCHEMA &&
                   CONSTRAINT_NAME == other.CONSTRAINT_NAME &&
                   TABLE_CATALOG == other.TABLE_CATALOG &&
                   TABLE_SCHEMA == other.TABLE_SCHEMA &&
                   TABLE_NAME == other.TABLE_NAME &&
                   CONSTRAINT_TYPE == other.CONSTRAINT_TYPE &&
                   IS_DEFERRABLE == other.IS_DEFERRABLE &&
                   INITIALLY_DEFERRED == other.INITIALLY_DEFERRED &&
                   FKEY_ID == other.FKEY_ID &&
                   FKEY_FROM_COLUMN == other.FKEY_FROM_COLUMN &&
                   FKEY_FROM_ORDINAL_POSITION == other.FKEY_FROM_ORDINAL_POSITION &&
                   FKEY_TO_CATALOG == other.FKEY_TO_CATALOG &&
                   FKEY_TO_SCHEMA == other.FKEY_TO_SCHEMA &&
                   FKEY_TO_TABLE == other.FKEY_TO_TABLE &&
                   FKEY_TO_COLUMN == other.FKEY_TO_COLUMN &&
                   FKEY_ON_UPDATE == other.FKEY_ON_UPDATE &&
                   FKEY_ON_DELETE == other.FKEY_ON_DELETE &&
                   FKEY_MATCH == other.FKEY_MATCH;
        }

        /// <summary>
        /// EqualityComparer.Default returns true when both sides are null and false when only one
        /// is. Otherwise it calls the IEquatable Equals, so this operator never dereferences a
        /// null.
        /// </summary>
        public static bool operator ==(ForeignKeyViolation left, ForeignKeyViolation right)
        {
            return EqualityComparer<ForeignKeyViolation>.Default.Equals(left, right);
        }
        public static bool operator !=(ForeignKeyViolation left, ForeignKeyViolation right)
        {
            return !(left == right);
        }
    }
}
