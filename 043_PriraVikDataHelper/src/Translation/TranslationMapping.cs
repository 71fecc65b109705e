/*
 * Describes how one output column of an import gets its value from a source DataRow, and computes
 * that value. ColumnType picks one mode from the parts that are populated. GetValue branches on
 * that mode to read and manipulate a column, join parts, number rows or evaluate logic, and
 * SourceColumnName renders the same choice as a short display string. Setters of the parts that
 * decide the mode raise PropertyChanged for themselves and then for SourceColumnName, so bound
 * views refresh the derived text. For auto-increment, the number comes from AutoIncrementPaths,
 * keyed by the item's UniqueID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace PriraVik.DataHelper.Translation
{
    /// <summary>
    /// The mode parts below are independent and more than one can be set at once; ColumnType
    /// decides which of them wins.
    /// </summary>
    [Serializable]
    public class TranslationMapping : INotifyPropertyChanged
    {
        #region Events

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name only when there is a subscriber; with none it
        /// does nothing.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        string _OutputColumnName;
        public string OutputColumnName
        {
            get { return _OutputColumnName; }
            set
            {
                _OutputColumnName = value;
                OnPropertyChanged("OutputColumnName");
                // Also announces SourceColumnName, because that text is derived from this value.
                FireSource();
            }
        }

        /// <summary>
        /// Reprsents the logic item for logic translation mappings
        /// </summary>
        public LogicStatements LogicItem { get; set; }

        DataColumn _MappedColumn;
        /// <summary>
        /// Represents the input column to be shaped and sent off to the imported table (output)
        /// </summary>
        public DataColumn MappedColumn
        {
            get
            {
                return _MappedColumn;
            }
            set
            {
                _MappedColumn = value;
                OnPropertyChanged("MappedColumn");
                FireSource();
            }
        }

        Concatenations _ConcatenatedColumns;
        /// <summary>
        /// Represetns a list of columns/text that can be concatenated to creats the final value added to the import table.
        /// </summary>
        public Concatenations ConcatenatedColumns
        {
            get
            {
                return _ConcatenatedColumns;
            }
            set
            {
                _ConcatenatedColumns = value;
                OnPropertyChanged("ConcatenatedColumns");
                FireSource();
            }
        }

        AutoIncrementItem _AutoIncrementItem;
        /// <summary>
        /// Stays null until it is assigned, and ColumnType treats a null item as auto-increment
        /// switched off; its setter announces only its own name.
        /// </summary>
        public AutoIncrementItem AutoIncrementItem
        {
            get
            {
                return _AutoIncrementItem;
            }
            set
            {
                _AutoIncrementItem = value;
                OnPropertyChanged("AutoIncrementItem");
            }
        }

        string _DefaultValue;
        /// <summary>
        /// Returned unchanged in Default mode; the constructor sets it to an empty string.
        /// </summary>
        public string DefaultValue
        {
            get
            {
                return _DefaultValue;
            }
            set
            {
                _DefaultValue = value;
                OnPropertyChanged("DefaultValue");
                FireSource();
            }
        }

        /// <summary>
        /// Sets each part through its property, so the change events already run here, before
        /// anything can have subscribed; AutoIncrementItem is left null.
        /// </summary>
        public TranslationMapping() 
        {
            OutputColumnName = "";
            MappedColumn = new DataColumn();
            ConcatenatedColumns = new Concatenations();
            DefaultValue = "";
            this.LogicItem = new LogicStatements();
        }

        /// <summary>
        /// Gets the value from the mapping based on the row passed in and any scripted translations passed in.  
        /// This is the method called to get the mapped value for an output column.
        /// </summary>
        /// <param name="row"></param>
        /// <param name="ScriptedTranslations"></param>
        /// <returns></returns>
        public string GetValue(DataRow row, List<CustomTranslation> ScriptedTranslations, List<SavedTranslation> savedTranslations)
        {
            // Stays empty when no source column is found or the column has no Manipulations, so in
            // those cases the result is an empty string.
            string value = "";
            #region Logic
            // Each check reads ColumnType again; Logic is tested first here, but ColumnType only
            // reports Logic when there are no concatenation items and no enabled auto-increment.
            if (ColumnType == TranslationMappingType.Logic)
            {
                return this.LogicItem.Evaluate( row, ScriptedTranslations, savedTranslations);
            }
            #endregion
            #region Default
            if (ColumnType == TranslationMappingType.Default)
            {
                return this.DefaultValue;
            }
            #endregion
            #region AutoIncrement
            else if (ColumnType == TranslationMappingType.AutoIncrement)
            {
                try
                {
                    // The number is looked up by the item's UniqueID, with StartingIndex passed
                    // along.
                    int indexValue = AutoIncrementPaths.GetAutoIncrementValue(AutoIncrementItem.UniqueID, AutoIncrementItem.StartingIndex);
                    string rtnvalue = indexValue.ToString();
                    // Pads on the left to six digits: 42 becomes "000042", and 1234567 keeps all
                    // seven digits.
                    if (AutoIncrementItem.AppendLeadingZeros)
                        while (rtnvalue.Length < 6) rtnvalue = "0" + rtnvalue;
                    // The aliases Append and Prepend share the values of Ending and Front, so they
                    // reach the same cases; any other value falls out of the switch to the error
                    // text.
                    switch (AutoIncrementItem.TextAppendingType)
                    {
                        case TextAppendingType.Ending: return rtnvalue + AutoIncrementItem.AppendedText;
                        case TextAppendingType.Front: return AutoIncrementItem.AppendedText + rtnvalue;
                        case TextAppendingType.None: return rtnvalue;
                    }
                }
                catch { }
                // Returned when the switch matches no case or when anything in the try block
                // throws.
                return "000Error000";
            }
            #endregion
            #region Concatenation
            else if (ColumnType == TranslationMappingType.Concatenation)
            {
                // Parts are joined in list order: a text part adds its text, and a column part
                // adds its manipulated cell value.
                foreach (ConcatenationItem item in ConcatenatedColumns.Items)
                {
                    #region String
                    if (item.ItemType == ConcatendatedItemType.String)
                    {
                        string s = item.TextValue;
                        // An empty text part still adds one space, so the parts "A", "" and "B"
                        // give "A B".
                        if (s.Length == 0) s = " ";
                        value += s;
                    }
                    #endregion
                    #region Column
                    else if (item.ItemType == ConcatendatedItemType.DataColumn)
                    {
                        // Column parts with a blank or null source name add nothing.
                        if (item.ColumnValue.SourceColumnName != null && item.ColumnValue.SourceColumnName.Trim() != "")
                        {
                            string colname = item.ColumnValue.SourceColumnName;
                            // The leading "->" is dropped only for the fallback lookup; the name
                            // as written is tried first.
                            if (colname.StartsWith("->")) colname = colname.Substring(2);
                            if (row.Table.Columns.Contains(item.ColumnValue.SourceColumnName))
                            {
                                object o = row[item.ColumnValue.SourceColumnName];
                                // A found column with no Manipulations adds nothing to the result.
                                if (item.ColumnValue.Manipulations != null)
                                    value += item.ColumnValue.Manipulations.Apply(row[item.ColumnValue.SourceColumnName], ScriptedTranslations, savedTranslations);
                            }
                            else if (row.Table.Columns.Contains(colname))
                            {
                                object o = row[colname];
                                if (item.ColumnValue.Manipulations != null)
                                    value += item.ColumnValue.Manipulations.Apply(row[colname], ScriptedTranslations, savedTranslations);
                            }
                        }
                    }
                    #endregion
                }
                // The whole joined string then passes through the concatenation's own Translation,
                // if it has one.
                if (ConcatenatedColumns != null && ConcatenatedColumns.Translation != null)
                    value = ConcatenatedColumns.Translation.Apply(value, ScriptedTranslations, savedTranslations);
            }
            #endregion
            else
            {
                // Direct mapping: the source name is tried in several spellings, and the first
                // spelling that names an existing column is used.
                if (MappedColumn != null && MappedColumn.SourceColumnName != null && MappedColumn.SourceColumnName.Trim() != "")
                {
                    string sourcename = MappedColumn.SourceColumnName;
                    if (sourcename.StartsWith("->")) sourcename = sourcename.Substring(2);
                    // sourcename drops one leading "->"; targetPath also trims the rest and turns
                    // each further "->" into a dot, so "->Order->Id" is looked up as "Order.Id".
                    string targetPath = MappedColumn.SourceColumnName;
                    if (targetPath.StartsWith("->"))
                    {
                        targetPath = targetPath.Substring(2).Trim();
                        targetPath = targetPath.Replace("->", ".");
                    }

                    if (row.Table.Columns.Contains(MappedColumn.SourceColumnName))
                    {
                        object o = row[MappedColumn.SourceColumnName];
                        // Assigned rather than appended, because only one spelling ever matches in
                        // this chain.
                        if (MappedColumn.Manipulations != null)
                            value = MappedColumn.Manipulations.Apply(row[MappedColumn.SourceColumnName], ScriptedTranslations, savedTranslations);
                    }
                    else if (row.Table.Columns.Contains(sourcename))
                    {
                        object o = row[sourcename];
                        if (MappedColumn.Manipulations != null)
                            value = MappedColumn.Manipulations.Apply(row[sourcename], ScriptedTranslations, savedTranslations);
                    }
                    else if (row.Table.Columns.Contains(sourcename.Replace(" ", "")))
                    {
                        // Third spelling removes all spaces, so a source named "Customer Name"
                        // matches a column named CustomerName.
                        object o = row[sourcename.Replace(" ", "")];
                        if (MappedColumn.Manipulations != null)
                            value = MappedColumn.Manipulations.Apply(row[sourcename.Replace(" ", "")], ScriptedTranslations, savedTranslations);
                    }
                    else if (row.Table.Columns.Contains(targetPath))
                    {
                        object o = row[targetPath];
                        if (MappedColumn.Manipulations != null)
                            value = MappedColumn.Manipulations.Apply(row[targetPath], ScriptedTranslations, savedTranslations);
                    }
                    else if (row.Table.Columns.Contains(sourcename.Replace("⇒",".")))
                    {
                        // Last spelling replaces each "⇒" with a dot, so "Order⇒Id" reads the
                        // column "Order.Id".
                        string xmlName = sourcename.Replace("⇒", ".");
                        object o = row[xmlName];
                        if (MappedColumn.Manipulations != null)
                            value = MappedColumn.Manipulations.Apply(row[xmlName], ScriptedTranslations, savedTranslations);
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// returns the mapping type of the translation this is: appling transformations, doing a concatenation or just a input to output straight map
        /// </summary>
        public TranslationMappingType ColumnType
        {
            // Precedence when several parts are set: concatenation items first, then an enabled
            // auto-increment, then populated logic, then a non-blank mapped source name, and
            // otherwise Default; Substring is never returned.
            get
            {
                if (ConcatenatedColumns != null && ConcatenatedColumns.Items.Count > 0)
                    return TranslationMappingType.Concatenation;
                else if (AutoIncrementItem != null && AutoIncrementItem.Enabled)
                    return TranslationMappingType.AutoIncrement;
                else if (LogicItem != null && LogicItem.Populated)
                    return TranslationMappingType.Logic;
                else if (MappedColumn != null && MappedColumn.SourceColumnName != null && MappedColumn.SourceColumnName.Trim() != "")
                    return TranslationMappingType.Direct;
                else
                    return TranslationMappingType.Default;
            }
        }

        /// <summary>
        /// Use the event to notify the user UI that the property has been changed
        /// </summary>
        void FireSource()
        {
            // SourceColumnName has no setter, so this is how its change gets announced.
            OnPropertyChanged("SourceColumnName");
        }

        /// <summary>
        /// this property gets the source for the mapping: a input column value
        /// </summary>
        public string SourceColumnName
        {
            get
            {
                #region Concatenation
                // Checks the modes in this order: concatenation, logic, auto-increment, mapping,
                // then default.
                if (ConcatenatedColumns != null && ConcatenatedColumns.Items.Count > 0)
                {
                    string concatpath = "";
                    try
                    {
                        foreach (ConcatenationItem item in ConcatenatedColumns.Items)
                        {
                            // Joins the parts with '+', putting text in single quotes and column
                            // names in backticks: the text "ID-" followed by the column Code gives
                            // 'ID-'+`Code`.
                            if (concatpath.Length > 0) concatpath += "+";
                            if (item.ItemType == ConcatendatedItemType.String)
                                concatpath += "'" + item.TextValue + "'";
                            else
                                concatpath += "`" + item.ColumnValue.SourceColumnName + "`";
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // If an exception occurs, the catch discards it and the text built up to that
                    // point is returned.
                    return concatpath;
                }
                #endregion
                else if (LogicItem != null && LogicItem.Populated)
                {
                    return "LogicStatement (" + LogicItem.ToString() + ");";
                }
                else if (AutoIncrementItem != null && AutoIncrementItem.Enabled)
                {
                    // This getter writes an empty string back into AppendedText when it is null,
                    // so reading the property can change the item.
                    if (AutoIncrementItem.AppendedText == null)
                        AutoIncrementItem.AppendedText = "";
                    // Example: StartingIndex 1, Ending and text "X" give AutoIncrement
                    // (1,Ending,"X");. A value that has aliases may print under any of its names.
                    return "AutoIncrement (" + this.AutoIncrementItem.StartingIndex.ToString()  + "," + AutoIncrementItem.TextAppendingType.ToString() + ",\"" + AutoIncrementItem.AppendedText + "\");";
                }
                #region Mapping
                else if (MappedColumn != null && MappedColumn.SourceColumnName != null && MappedColumn.SourceColumnName.Trim() != "")
                {
                    return MappedColumn.SourceColumnName;
                }
                #endregion
                else
                {
                    // Default mode shows the default value in backticks, for example `N/A`.
                    return "`" + DefaultValue + "`";
                }
            }
        }
    }
}
