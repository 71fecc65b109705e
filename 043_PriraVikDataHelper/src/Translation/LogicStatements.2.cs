/*
 * Picks one output string for a value by walking an ordered list of combined logic statements like
 * an IF / ELSE IF chain. The first statement whose Evaluate returns true supplies the result
 * through its TrueReturnDataColumn mapping, and when none matches the failure mapping is used
 * instead. The failure mapping is stored as four separate protected parts, and
 * FailureReturnDataColumn reassembles them into a fresh ImportMapping on each read. One Evaluate
 * overload reads a DataRow. The other reads fields off an arbitrary object and builds throwaway
 * DataRows where a mapping needs one. ToString renders the chain as readable pseudo-code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Xml.Serialization;

namespace PriraVik.DataHelper.Translation
{
    public class LogicStatements
    {
        public List<LogicCombinedStatement> Statements { get; set; }
        /// <summary>
        /// True only when Statements is non-null and holds at least one statement.
        /// </summary>
        public bool Populated
        {
            get
            {
                if (Statements == null || Statements.Count == 0) return false;

                return true;
            }
        }

        /// <summary>
        /// The four Failure members are the stored parts of the fallback mapping;
        /// FailureReturnDataColumn reads and writes them together.
        /// </summary>
        protected DataColumn FailureMappedColumn { get; set; }
        protected Concatenations FailureConcatenatedColumns { get; set; }

        protected string FailureDefaultValue { get; set; }
        protected AutoIncrementItem FailureAutoIncrement { get; set; }

        /// <summary>
        /// Each get builds a new ImportMapping and TranslationMapping, so changing fields on the
        /// returned Source does not change the stored parts, though the column, concatenation and
        /// auto-increment objects it points to are the same instances. Setting null resets every
        /// part to a fresh empty instance and an empty default value.
        /// </summary>
        public ImportTemplate.ImportMapping FailureReturnDataColumn
        {
            get
            {
                ImportTemplate.ImportMapping im = new ImportTemplate.ImportMapping();
                im.Source = new TranslationMapping();
                im.Source.AutoIncrementItem = this.FailureAutoIncrement;
                im.Source.ConcatenatedColumns = this.FailureConcatenatedColumns;
                im.Source.DefaultValue = this.FailureDefaultValue;
                im.Source.LogicItem = null; //DO NOT chance this to nested return.. don't do it....
                im.Source.MappedColumn = this.FailureMappedColumn;
                return im;
            }
            set
            {
                if (value == null)
                {
                    FailureMappedColumn = new DataColumn();
                    FailureConcatenatedColumns = new Concatenations();
                    FailureDefaultValue = "";
                    FailureAutoIncrement = new AutoIncrementItem();
                    return;
                }

                // A non-null value must carry a non-null Source, which is dereferenced here
                // without a check.
                FailureMappedColumn = value.Source.MappedColumn;
                FailureConcatenatedColumns = value.Source.ConcatenatedColumns;
                FailureDefaultValue = value.Source.DefaultValue;
                FailureAutoIncrement = value.Source.AutoIncrementItem;
            }
        }

        /// <summary>
        /// This is a generic method of processing the logic statements (legacy) with a datarow as the input
        /// </summary>
        /// <param name="row"></param>
        /// <param name="scripts"></param>
        /// <param name="saved"></param>
        /// <returns></returns>
        public string Evaluate(System.Data.DataRow row, List<CustomTranslation> scripts, List<SavedTranslation> saved)
        {
            try
            {
                // Statements are tested in list order and the first true one returns, so a later
                // statement that would also match is never reached.
                foreach (LogicCombinedStatement statement in Statements)
                {
                    if (statement.Evaluate(row, scripts, saved))
                    {
                        // A matching statement with no return mapping yields an empty string
                        // rather than falling through to the failure mapping.
                        if (statement.TrueReturnDataColumn == null || statement.TrueReturnDataColumn.Source == null) return "";

                        return statement.TrueReturnDataColumn.Source.GetValue(row, scripts, saved);
                    }
                }
            }
            catch (Exception) { throw; }

            if (this.FailureReturnDataColumn == null ) return "";

            return FailureReturnDataColumn.Source.GetValue(row, scripts, saved);
        }


        /// <summary>
        /// Builds a new one-column, one-row table on every read, giving the row-based GetValue a
        /// row to take for the auto increment and default types, where nothing from the object is
        /// placed in the row.
        /// </summary>
        private DataRow EmptyRow
        {
            get
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("Junk");
                dt.Rows.Add(new string[] { "Junk" });
                return dt.Rows[0];
            }
        }

        /// <summary>
        /// This is an overloaded method for the generci Evaluate method, passing in the actual object, this should be a thread-ssafe and an instance independent way of evaluating
        /// the logic return.
        /// </summary>
        /// <param name="o">Any instantiated Object</param>
        /// <param name="scripts">Optional Translation Scripts</param>
        /// <param name="saved">Optional Saved Translations</param>
        /// <returns></returns>
        public string Evaluate(
            Object o,
            List<CustomTranslation> scripts,
            List<SavedTranslation> saved)
        {
            // Any exception thrown while evaluating statements or building a true-branch value is
            // caught below, and evaluation carries on with the failure mapping; exceptions in the
            // failure switch itself are not caught.
            try
            {
                foreach (LogicCombinedStatement statement in Statements)
                {
                    if (statement.Evaluate(o, scripts, saved))
                    {
                        if (statement.TrueReturnDataColumn == null || statement.TrueReturnDataColumn.Source == null) return "";


                        // Unlike the row overload, the value is built per mapping type here, since
                        // the object has no columns for GetValue to read.
                        if(statement.TrueReturnDataColumn.Source.ColumnType == TranslationMappingType.AutoIncrement ||
                            statement.TrueReturnDataColumn.Source.ColumnType == TranslationMappingType.Default)
                        {
                            return statement.TrueReturnDataColumn.Source.GetValue(EmptyRow, scripts, saved);
                        }
                        else if(statement.TrueReturnDataColumn.Source.ColumnType == TranslationMappingType.Direct)
                        {
                            // Direct mappings read the single named field off the object and run
                            // the column's manipulations on its text.
                            string value = ImportTemplate.ObjectsToFields.GetField(statement.TrueReturnDataColumn.Source.MappedColumn.SourceColumnName, o).ToString();
                            return statement.TrueReturnDataColumn.Source.MappedColumn.Manipulations.Apply(value, scripts, saved);
                        }
                        else if(statement.TrueReturnDataColumn.Source.ColumnType == TranslationMappingType.Concatenation)
                        {
                            // For concatenations, each ColumnValue item becomes a column named
                            // after the item plus one cell holding that field's text, or an empty
                            // string when the field cannot be read; the single row is then handed
                            // to GetValue. Items of other types add no column, so v and dt.Columns
                            // stay the same length.
                            List<string> v = new List<string>();
                            DataTable dt = new DataTable();
                            foreach (ConcatenationItem ci in statement.TrueReturnDataColumn.Source.ConcatenatedColumns.Items)
                            {
                                if (ci.ItemType == ConcatenationType.ColumnValue)
                                {
                                    dt.Columns.Add(ci.Name);
                                    try
                                    {
                                        v.Add(ImportTemplate.ObjectsToFields.GetField(ci.Name, o).ToString());
                                    }
                                    catch (Exception ex) { v.Add(""); }
                                }
                            }
                            dt.Rows.Add(v.ToArray());

                            return statement.TrueReturnDataColumn.Source.GetValue(dt.Rows[0], scripts, saved);
                        } 
                        else
                        {
                            return "";
                        }

                    }
                }
            }
            catch (Exception ex) { }

            if (this.FailureReturnDataColumn == null) return "";

            switch(FailureReturnDataColumn.Source.ColumnType)
            {
                // The default type returns the stored default value directly, without going
                // through GetValue.
                case TranslationMappingType.Default:
                    return FailureReturnDataColumn.Source.DefaultValue;
                case TranslationMappingType.AutoIncrement:
                    return FailureReturnDataColumn.Source.GetValue(EmptyRow, scripts, saved);
                case TranslationMappingType.Concatenation:
                    List<string> val = new List<string>();
                    DataTable t = new DataTable();
                    foreach (ConcatenationItem ci in FailureReturnDataColumn.Source.ConcatenatedColumns.Items)
                    {
                        if (ci.ItemType == ConcatenationType.ColumnValue)
                        {
                            t.Columns.Add(ci.Name);
                            try
                            {
                                val.Add(ImportTemplate.ObjectsToFields.GetField(ci.Name, o).ToString());
                            }
                            catch (Exception ex) { val.Add(""); }
                        }
                    }
                    t.Rows.Add(val.ToArray());

                    return FailureReturnDataColumn.Source.GetValue(t.Rows[0], scripts, saved);
                case TranslationMappingType.Direct:
                    {
                        string value = ImportTemplate.ObjectsToFields.GetField(FailureReturnDataColumn.Source.MappedColumn.SourceColumnName, o).ToString();
                        return FailureReturnDataColumn.Source.MappedColumn.Manipulations.Apply(value, scripts, saved);
                    }
                default:
                    return "";
            }
        }
        
        /// <summary>
        /// Instantiate the Object
        /// </summary>
        public LogicStatements()
        {
            // Setting FailureReturnDataColumn to null afterwards runs the setter's reset path,
            // which assigns the same empty parts again.
            FailureMappedColumn = new DataColumn();
            FailureConcatenatedColumns = new Concatenations();
            FailureDefaultValue = "";
            FailureAutoIncrement = new AutoIncrementItem();
            Statements = new List<LogicCombinedStatement>();
            FailureReturnDataColumn = null;

        }
        
        /// <summary>
        /// Convert the object to the logic statements
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Each statement becomes an ELSE IF line, and a final ELSE names the failure mapping's
            // SourceColumnName. For one statement with a Default mapping of X the text starts ELSE
            // IF (...) { return `Default: X` } and ends with the ELSE branch; the leading ELSE is
            // then cut so the chain opens with IF.
            string modifiedResult = "";
            foreach (LogicCombinedStatement l in Statements)
            {
                string truevalue = "";
                if (l.TrueReturnDataColumn != null)
                {
                    ImportTemplate.ImportMapping itr = l.TrueReturnDataColumn;
                    switch (itr.Source.ColumnType)
                    {
                        case TranslationMappingType.AutoIncrement:
                            truevalue = "Auto Increment";
                            break;
                        case TranslationMappingType.Concatenation:
                            truevalue = "Concatenation";
                            break;
                        case TranslationMappingType.Default:
                            truevalue = "Default: " + itr.Source.DefaultValue;
                            break;
                        case TranslationMappingType.Direct:
                            truevalue = "Column: " + itr.Source.MappedColumn.SourceColumnName;
                            break;
                        default:
                            truevalue = "Error Mapping";
                            break;
                    }

                }
                modifiedResult += "ELSE IF (" + l.ToString() + ")" + System.Environment.NewLine + "{ return `" + truevalue + "` } " + System.Environment.NewLine;
            }
            if (FailureReturnDataColumn == null)
            {
                modifiedResult += " ELSE \n{ return `Logic Value` }";
            }
            else
            {
                modifiedResult += " ELSE \n{ return `" + FailureReturnDataColumn.Source.SourceColumnName + "` }";
            }

            // With no statements and an empty failure SourceColumnName the whole text equals this
            // literal, which is reported as disabled.
            if (modifiedResult == " ELSE \n{ return ```` }") return "Logic Item Disabled.";

            // Removes only the four letters, leaving the space before IF.
            if (modifiedResult.StartsWith("ELSE")) modifiedResult = modifiedResult.Substring(4);

            return modifiedResult;
        }
    }
}
