/*
 * Picks an output string from an ordered list of condition statements, and falls back to a
 * separately stored mapping when none of them holds. Each LogicCombinedStatement tests itself and
 * carries a TrueReturnDataColumn; the first one that tests true decides the result, and later ones
 * are never tried. The fallback is kept as four protected parts, which FailureReturnDataColumn
 * reassembles into a new ImportMapping on every read. The DataRow overload passes rows straight to
 * the mapping's GetValue, while the object overload reads named fields through
 * ObjectsToFields.GetField and builds a row itself wherever GetValue needs one. ToString renders
 * the same order as an if/else chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using PriraVik.DataHelper.ImportTemplate;
namespace PriraVik.DataHelper.Translation
{
    /// <summary>
    /// A Group of "True Statements" used for evaluating the return variable
    /// </summary>
    public class LogicStatements
    {
        /// <summary>
        /// Check if there are any statements given
        /// </summary>
        public bool Populated
        {
            get
            {
                // A null list and an empty list both count as unpopulated; neither Evaluate
                // overload consults this property.
                if (Statements == null || Statements.Count == 0)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// The InMemory return value if the evaluation fails
        /// This value can be used to keep the MappedColumn Data, or a concatenated list or default value.
        /// </summary>
        protected DataColumn FailureMappedColumn
        {
            get;
            set;
        }


        /// <summary>
        /// The fallback concatenation, default text and auto-increment item are stored alongside
        /// FailureMappedColumn; FailureReturnDataColumn is the only public way to read or replace
        /// the four together.
        /// </summary>
        protected Concatenations FailureConcatenatedColumns
        {
            get;
            set;
        }
        protected string FailureDefaultValue
        {
            get;
            set;
        }
        protected AutoIncrementItem FailureAutoIncrement
        {
            get;
            set;
        }

        /// <summary>
        /// The List of True Statements used for evaluation
        /// </summary>
        public List<LogicCombinedStatement> Statements
        {
            get;
            set;
        }


        /// <summary>
        /// This Returns the value made from the Failure Import Mapping  variables. The value can only have certain inputs and should 
        /// only contain MappedColumn, Concatenation or Default Values
        /// </summary>
        public ImportMapping FailureReturnDataColumn
        {
            get
            {
                // A new ImportMapping and Source are built on every read, so assigning members of
                // the returned object is not written back to these fields.
                ImportMapping returned = new ImportMapping();
                returned.Source = new TranslationMapping();
                returned.Source.AutoIncrementItem = FailureAutoIncrement;
                returned.Source.ConcatenatedColumns = FailureConcatenatedColumns;
                returned.Source.DefaultValue = FailureDefaultValue;
                // LogicItem is always null here, so the fallback mapping carries no nested logic.
                returned.Source.LogicItem = null;
                returned.Source.MappedColumn = FailureMappedColumn;
                return returned;
            }
            set
            {
                // Null still leaves objects in place: it installs a blank column, an empty
                // concatenation, an empty default and a new auto-increment item, the same state
                // the constructor sets up.
                if (value == null)
                {
                    FailureMappedColumn = new DataColumn();
                    FailureConcatenatedColumns = new Concatenations();
                    FailureDefaultValue = "";
                    FailureAutoIncrement = new AutoIncrementItem();
                }
                else
                {
                    // Only these four parts are taken from the given mapping's Source; its other
                    // members, such as LogicItem, are dropped.
                    FailureMappedColumn = value.Source.MappedColumn;
                    FailureConcatenatedColumns = value.Source.ConcatenatedColumns;
                    FailureDefaultValue = value.Source.DefaultValue;
                    FailureAutoIncrement = value.Source.AutoIncrementItem;
                }
            }
        }
        /// <summary>
        /// Returns the value of the first statement whose conditions hold, so list order is
        /// priority order. An exception while testing or reading a statement reaches the caller.
        /// </summary>
        public string Evaluate(DataRow row, List<CustomTranslation> scripts, List<SavedTranslation> saved)
        {
            try
            {
                ///Iterate through each logic statement and return the true statement value if the conditions are met
                foreach (LogicCombinedStatement cs in Statements)
                {
                    if (cs.Evaluate(row, scripts, saved))
                    {
                        // A matching statement whose return mapping or Source is null yields "" at
                        // once, so neither later statements nor the fallback get to answer.
                        if (cs.TrueReturnDataColumn != null && cs.TrueReturnDataColumn.Source != null)
                        {
                            return cs.TrueReturnDataColumn.Source.GetValue(row, scripts, saved);
                        }
                        return "";
                    }
                }
            }
            catch (Exception) { throw; }
            // Reached only when no statement matched; the fallback mapping reads the same row.
            if (FailureReturnDataColumn == null)
            {
                return "";
            }
            return FailureReturnDataColumn.Source.GetValue(row, scripts, saved);
        }

        /// <summary>
        /// Each read builds a new one-column, one-row table; the single cell holds placeholder
        /// text, and only the existence of the row matters to the callers below.
        /// </summary>
        private DataRow EmptyRow
        {
            get
            {
                ///auto increment requires a real row. need to create a fake one to pass to the translation methods
                string[] r = new string[] { "Junk" };
                DataTable tblNew = new DataTable()
                {
                    Columns = { "Junk" },
                    Rows = { r }
                };
                return tblNew.Rows[0];
            }
        }



        /// <summary>
        /// the definition of logic
        /// 
        /// Column => * From the Current Row   ||  *From An SQL Statement || * from additional datasource    ///maps to       0 = the entire row , 1,2,3,4,5 = datatable1,datatable2 or datasourceEntry1,datasourceEntry2 and datasourceEntry3
        /// DefaultValue =  Get static text
        /// Concatenation => * As Defined by the Concatenation object
        /// AutoIncrement ==> * As Defined by the AutoIncrement object
        /// </summary>
        ///
        public string Evaluate(Object o, List<CustomTranslation> scripts, List<SavedTranslation> saved)
        {
            // Any exception raised while testing a statement or building its value is caught
            // below, so evaluation then continues with the fallback instead of failing.
            try
            {
                ///Iterate through each logic statement and return the true statement value if the conditions are met
                foreach (LogicCombinedStatement cs in Statements)
                {
                    if (cs.Evaluate(o, scripts, saved))
                    {
                        if (cs.TrueReturnDataColumn != null && cs.TrueReturnDataColumn.Source != null)
                        {
                            // Default and auto-increment values do not depend on the object, so
                            // they go through GetValue with the placeholder row.
                            if (cs.TrueReturnDataColumn.Source.ColumnType == TranslationMappingType.AutoIncrement || cs.TrueReturnDataColumn.Source.ColumnType == TranslationMappingType.Default)
                            {
                                return cs.TrueReturnDataColumn.Source.GetValue(EmptyRow, scripts, saved);
                            }
                            else
                            {
                                switch (cs.TrueReturnDataColumn.Source.ColumnType)
                                {
                                    case TranslationMappingType.Concatenation:
                                        {
                                            // Builds a one-row table whose columns are named after
                                            // the concatenation's DataColumn items and filled from
                                            // the object's fields of the same names, so GetValue
                                            // can resolve the concatenation as if it came from a
                                            // data row; other item types add no column. For
                                            // example, items Name and City on an object with Name
                                            // "Ann", whose City read fails, give the row {Name:
                                            // "Ann", City: ""}.
                                            List<string> Vals = new List<string>();
                                            DataTable tbl = new DataTable();
                                            foreach (ConcatenationItem x in cs.TrueReturnDataColumn.Source.ConcatenatedColumns.Items)
                                            {
                                                if (x.ItemType == ConcatendatedItemType.DataColumn)
                                                {
                                                    // Two DataColumn items with the same name make
                                                    // Columns.Add throw; the outer catch then sends
                                                    // evaluation to the fallback.
                                                    tbl.Columns.Add(x.Name);
                                                    try
                                                    {
                                                        // A failed read or a null field value is recorded as
                                                        // an empty string, so the row keeps one value for
                                                        // each column.
                                                        Vals.Add(ObjectsToFields.GetField(x.Name, o).ToString());
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        Vals.Add("");
                                                    }
                                                }
                                            }
                                            tbl.Rows.Add(Vals.ToArray());
                                            return cs.TrueReturnDataColumn.Source.GetValue(tbl.Rows[0], scripts, saved);
                                        }
                                    case TranslationMappingType.Direct:
                                        {
                                            // Direct mappings skip GetValue: the named field is
                                            // read from the object, and only the column's
                                            // Manipulations chain is applied to its text.
                                            String field = ObjectsToFields.GetField(cs.TrueReturnDataColumn.Source.MappedColumn.SourceColumnName, o).ToString();
                                            return cs.TrueReturnDataColumn.Source.MappedColumn.Manipulations.Apply(field, scripts, saved);
                                        }
                                    // Any other mapping type yields "" for a matched statement.
                                    default:
                                        {
                                            return "";
                                        }
                                }
                            }
                        }
                        else
                        {
                            return "";
                        }
                    }
                }
            }
            catch (Exception ex) { }

            if (FailureReturnDataColumn == null)
            {
                return "";
            }

            // The fallback gets the same per-type handling as a matched statement, with two
            // differences: Default returns DefaultValue directly without calling GetValue, and
            // exceptions thrown here are not caught and reach the caller.
            switch (FailureReturnDataColumn.Source.ColumnType)
            {
                case TranslationMappingType.Default:
                    {
                        return FailureReturnDataColumn.Source.DefaultValue;
                    }
                case TranslationMappingType.AutoIncrement:
                    {
                        return FailureReturnDataColumn.Source.GetValue(EmptyRow, scripts, saved);
                    }
                case TranslationMappingType.Concatenation:
                    {
                        List<string> Vals = new List<string>();
                        DataTable tbl = new DataTable();
                        foreach (ConcatenationItem x in FailureReturnDataColumn.Source.ConcatenatedColumns.Items)
                        {
                            if (x.ItemType == ConcatendatedItemType.DataColumn)
                            {
                                tbl.Columns.Add(x.Name);
                                try
                                {
                                    Vals.Add(ObjectsToFields.GetField(x.Name, o).ToString());
                                }
                                catch (Exception ex)
                                {
                                    Vals.Add("");
                                }
                            }
                        }
                        tbl.Rows.Add(Vals.ToArray());
                        return FailureReturnDataColumn.Source.GetValue(tbl.Rows[0],scripts,saved);
                    }
                case TranslationMappingType.Direct:
                    {
                        String field = ObjectsToFields.GetField(FailureReturnDataColumn.Source.MappedColumn.SourceColumnName, o).ToString();
                        return FailureReturnDataColumn.Source.MappedColumn.Manipulations.Apply(field, scripts, saved);
                    }
                default:
                    {
                        return "";
                    }
            }
        }

        /// <summary>
        /// default constructor
        /// </summary>
        public LogicStatements()
        {
            FailureMappedColumn = new DataColumn();
            FailureConcatenatedColumns = new Concatenations();
            FailureDefaultValue = "";
            FailureAutoIncrement = new AutoIncrementItem();
            Statements = new List<LogicCombinedStatement>();
            // Assigning null runs the setter, which again replaces the four fallback parts with
            // fresh empty objects.
            FailureReturnDataColumn = null;
        }

        /// <summary>
        /// Return a human readable form of the logic
        /// </summary>
        public override string ToString()
        {
            string s = "";
            // Each statement becomes an ELSE IF line with a short description of its return
            // mapping; a statement without a return mapping shows an empty description.
            foreach (LogicCombinedStatement c in Statements)
            {
                string rt = "";
                if (c.TrueReturnDataColumn != null)
                {
                    ImportMapping v = c.TrueReturnDataColumn;
                    if (v.Source.ColumnType == TranslationMappingType.AutoIncrement)
                    {
                        rt = "Auto Increment";
                    }
                    else if (v.Source.ColumnType == TranslationMappingType.Concatenation)
                    {
                        rt = "Concatenation";
                    }
                    else if (v.Source.ColumnType == TranslationMappingType.Default)
                    {
                        rt = "Default: " + v.Source.DefaultValue;
                    }
                    else if (v.Source.ColumnType == TranslationMappingType.Direct)
                    {
                        rt = "Column: " + v.Source.MappedColumn.SourceColumnName;
                    }
                    else
                    {
                        rt = "Error Mapping";
                    }
                }
                // Statement lines end with Environment.NewLine, while the closing ELSE block below
                // uses a bare \n.
                s += "ELSE IF (" + c.ToString() + ")" + Environment.NewLine + "{ return `" + rt + "` } " + Environment.NewLine;
            }
            if (FailureReturnDataColumn == null)
            {
                s += " ELSE \n{ return `Logic Value` }";
            }
            else
            {
                // The fallback is described by its Source's SourceColumnName rather than by its
                // mapping type.
                s += " ELSE \n{ return `" + FailureReturnDataColumn.Source.SourceColumnName + "` }";///what to do if all the conditions fail...
            }
            if (s == " ELSE \n{ return ```` }")
            {
                return "Logic Item Disabled.";
            }
            // Only the first statement line starts with ELSE, and removing four characters turns
            // "ELSE IF (x)" into " IF (x)". With no statements the text starts with " ELSE"
            // (leading space) and is left as is.
            if (s.StartsWith("ELSE"))
            {
                s = s.Substring(4);
            }
            return s;
        }
    }
}
