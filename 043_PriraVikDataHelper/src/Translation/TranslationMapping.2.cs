/*
 * Maps one output column to the way its value is produced from a DataRow: concatenation,
 * auto-increment, logic statement, direct column or fixed default. ColumnType decides the kind by
 * checking in that order, and GetValue branches on it to build the string. SourceColumnName gives
 * a readable description of the same choice for display. Setters raise PropertyChanged for
 * themselves and, through FireSource, for SourceColumnName, which is derived from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;


using System.Windows;
using PriraVik.DataHelper.Printing;
using System.Drawing.Imaging;
using System.Windows.Controls;
using System.ComponentModel;

namespace PriraVik.DataHelper.Translation
{
    [Serializable]
    public class TranslationMapping : INotifyPropertyChanged
    {
        private string _OutputColumnName;
        private DataColumn _MappedColumn;
        private Concatenations _ConcatenatedColumns;
        private AutoIncrementItem _AutoIncrementItem;
        private string _DefaultValue;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Without subscribers this does nothing, so the setters called from the constructor raise
        /// no visible events.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public string OutputColumnName
        {
            get
            {
                return _OutputColumnName;
            }
            set
            {
                _OutputColumnName = value;
                this.OnPropertyChanged("OutputColumnName");
                this.FireSource();
            }
        }

        /// <summary>
        /// This auto-property raises no change events, unlike the properties around it.
        /// </summary>
        public LogicStatements LogicItem { get; set; }


        public DataColumn MappedColumn
        {
            get
            {
                return _MappedColumn;
            }
            set
            {
                _MappedColumn = value;
                this.OnPropertyChanged("MappedColumn");
                this.FireSource();
            }
        }

        public Concatenations ConcatenatedColumns {
            get
            {
                return _ConcatenatedColumns;
            }
            set
            {
                _ConcatenatedColumns = value;
                this.OnPropertyChanged("ConcatenatedColumns");
                this.FireSource();
            }
        }

        public AutoIncrementItem AutoIncrementItem
        {
            get
            {
                return _AutoIncrementItem;
            }
            set
            {
                _AutoIncrementItem = value;
                this.OnPropertyChanged("AutoIncrementItem");
            }
        }

        public string DefaultValue
        {
            get
            {
                return _DefaultValue;
            }
            set
            {
                _DefaultValue = value;
                this.OnPropertyChanged("DefaultValue");
                this.FireSource();
            }
        }

        /// <summary>
        /// AutoIncrementItem is left null, so a new mapping is classed as one of the other kinds
        /// until one is assigned.
        /// </summary>
        public TranslationMapping()
        {
           

            OutputColumnName = "";
            MappedColumn = new DataColumn();
            ConcatenatedColumns = new Concatenations();
            DefaultValue = "";
            LogicItem = new LogicStatements();
        }
     

        /// <summary>
        /// Produces the output text for one row. Each branch returns its own result, and an
        /// unmatched direct column gives an empty string.
        /// </summary>
        public string GetValue(DataRow row, List<CustomTranslation> ScriptedTranslations, List<SavedTranslation> savedTranslations)
        {
            string retValue = "";
            // ColumnType returns exactly one kind, so the order of these branches does not change
            // the result; the priority lives in ColumnType.
            if (ColumnType == TranslationMappingType.Logic)//Logic
            {
                return LogicItem.Evaluate(row, ScriptedTranslations, savedTranslations);
            }
            else if (ColumnType == TranslationMappingType.Default)//Default 
            {
                return DefaultValue;
            }
            else if (ColumnType == TranslationMappingType.AutoIncrement)//AutoIncrement
            {
                try
                {

                    // The value comes from AutoIncrementPaths, keyed by the item's UniqueID and
                    // starting from StartingIndex.
                    int autoValue =
                        AutoIncrementPaths.GetAutoIncrementValue(AutoIncrementItem.UniqueID, AutoIncrementItem.StartingIndex);
                    string str = autoValue.ToString();

                    if (AutoIncrementItem.AppendLeadingZeros)
                    {
                        // Pads on the left to six characters: 42 becomes "000042", while 1234567
                        // is left as it is.
                        while (str.Length < 6)
                        {
                            str = "0" + str;
                        }
                    }

                    // With AppendedText "-A", Ending gives "000042-A" and Front gives "-A000042".
                    switch (AutoIncrementItem.TextAppendingType)
                    {
                        case TextAppendingType.Ending:
                            {
                                return str + AutoIncrementItem.AppendedText;
                            }
                        case TextAppendingType.Front:
                            {
                                return AutoIncrementItem.AppendedText + str;
                            }
                        case TextAppendingType.None:
                            {
                                return str;
                            }
                    }
                }
                catch (Exception){}
                // Reached after any exception in the block above, or when TextAppendingType
                // matches none of the three cases.
                return "000Error000";
            }
            else if (ColumnType == TranslationMappingType.Concatenation) //Concatenated
            {
                // ColumnType returns Concatenation only when ConcatenatedColumns is non-null, so
                // Items can be read here.
                foreach (ConcatenationItem concatenationItem in ConcatenatedColumns.Items)
                {
                    if (concatenationItem.ItemType ==
                        ConcatendatedItemType.
                            String)
                    {
                        string retStr = concatenationItem.TextValue;
                        // An empty literal contributes a single space: the items "" and "X" give "
                        // X".
                        if (retStr.Length == 0)
                        {
                            retStr = " ";
                        }
                        retValue += retStr;
                    }
                    else if ((concatenationItem.ItemType == ConcatendatedItemType.Column)
                             &&
                             (concatenationItem.ColumnValue.SourceColumnName != null) &&
                             (concatenationItem.ColumnValue.SourceColumnName.Trim() != ""))
                    {
                        string currentColumnName =
                            concatenationItem.ColumnValue.SourceColumnName;
                        // The name is tried as written first, then without a leading "->".
                        if (currentColumnName.StartsWith("->"))
                            currentColumnName = currentColumnName.Substring(2);


                        if (row.Table.Columns.Contains(concatenationItem.ColumnValue.SourceColumnName))
                        {
                            object o =
                                row[
                                    concatenationItem.ColumnValue.SourceColumnName];
                            // A column item with no Manipulations adds nothing, even when its
                            // column exists.
                            if (concatenationItem.ColumnValue.Manipulations != null)
                            {
                                retValue +=
                                    concatenationItem.ColumnValue.Manipulations.Apply(
                                        o, ScriptedTranslations,savedTranslations);

                            }
                        }
                        else if (row.Table.Columns.Contains(currentColumnName))
                        {
                            object o = row[currentColumnName];
                            if (concatenationItem.ColumnValue.Manipulations != null)
                            {
                                retValue += concatenationItem.ColumnValue.Manipulations.Apply(o, ScriptedTranslations, savedTranslations);

                            }
                        }
                    }
                }
                // The optional Translation is applied to the whole joined string, not to each
                // item.
                if (ConcatenatedColumns != null)
                {
                    if (ConcatenatedColumns.Translation != null)
                    {
                        if (ConcatenatedColumns != null)
                        {
                            retValue =
                                ConcatenatedColumns.Translation.Apply(retValue, ScriptedTranslations,savedTranslations);

                        }
                    }
                }
                return retValue;
            }
            else if ((MappedColumn != null) && (MappedColumn.SourceColumnName != null)
                     && (MappedColumn.SourceColumnName.Trim() != "")) //Direct
            {
                // For "->Order->Id", the lookups below try "->Order->Id", then "Order->Id", then
                // "Order->Id" with spaces removed, then "Order.Id".
                string columnName = MappedColumn.SourceColumnName;
                if (columnName.StartsWith("->"))
                    columnName = columnName.Substring(2);

                string columnName2 = MappedColumn.SourceColumnName;
                if (columnName2.StartsWith("->"))
                {
                    columnName2 = columnName2.Substring(2).Trim();
                    columnName2 = columnName2.Replace("->", ".");
                }


                // The first form that names a column in the row's table wins. Without
                // Manipulations the result stays empty.
                if (row.Table.Columns.Contains(MappedColumn.SourceColumnName))
                {
                    object o = row[MappedColumn.SourceColumnName];
                    if (MappedColumn.Manipulations != null)
                    {
                        retValue = MappedColumn.Manipulations.Apply(o, ScriptedTranslations,savedTranslations);

                    }
                }
                else if (row.Table.Columns.Contains(columnName))
                {
                    object o = row[columnName];
                    if (MappedColumn.Manipulations != null)
                    {
                        retValue = MappedColumn.Manipulations.Apply(o, ScriptedTranslations, savedTranslations);

                    }
                }
                else if (row.Table.Columns.Contains(columnName.Replace(" ", "")))
                {
                    object o = row[columnName.Replace(" ", "")];
                    if (MappedColumn.Manipulations != null)
                    {
                        retValue = MappedColumn.Manipulations.Apply(o, ScriptedTranslations, savedTranslations);
                    }
                }
                else if (row.Table.Columns.Contains(columnName2))
                {
                    object o = row[columnName2];
                    if (MappedColumn.Manipulations != null)
                    {
                        retValue = MappedColumn.Manipulations.Apply(o, ScriptedTranslations, savedTranslations);

                    }
                }
                else if (row.Table.Columns.Contains(columnName.Replace("⇒", ".")))
                {
                    string columnNameTEST3 = columnName.Replace("⇒", ".");
                    object o = row[columnNameTEST3];
                    if (MappedColumn.Manipulations != null)
                    {
                        retValue = MappedColumn.Manipulations.Apply(o, ScriptedTranslations, savedTranslations);

                    }
                }
            }


            return retValue;
        }

        /// <summary>
        /// Priority runs concatenation, then enabled auto-increment, then populated logic, then
        /// non-blank direct column, then default. For example, a mapping with both concatenation
        /// items and an enabled auto-increment is a Concatenation.
        /// </summary>
        public TranslationMappingType ColumnType
        {
            get
            {
                 if ((ConcatenatedColumns != null)
                     &&
                     (ConcatenatedColumns.Items.Count > 0))//concatenated
                {
                    return TranslationMappingType.Concatenation;
                }
                else if ((AutoIncrementItem != null) && (AutoIncrementItem.Enabled))
                {
                    return TranslationMappingType.AutoIncrement;
                }
                else if ((LogicItem != null) && (LogicItem.Populated))
                {
                    return TranslationMappingType.Logic;
                }
                else if ((MappedColumn != null) && (MappedColumn.SourceColumnName != null)
                && (MappedColumn.SourceColumnName.Trim() != ""))//Direct
                {
                    return TranslationMappingType.Direct;
                }
                else return TranslationMappingType.Default; //Default
            }
        }

        /// <summary>
        /// SourceColumnName is computed from the other properties, so the setters that affect it
        /// call this to raise its change event.
        /// </summary>
        private void FireSource()
        {
            this.OnPropertyChanged("SourceColumnName");
        }

        /// <summary>
        /// Describes the mapping for display and does not read any row. It checks logic before
        /// auto-increment; so when both are active, this text shows the logic statement while
        /// ColumnType reports AutoIncrement.
        /// </summary>
        public string SourceColumnName {

            get
            {
                if ((ConcatenatedColumns != null)
                   &&
                   (ConcatenatedColumns.Items.Count > 0))//concatenated
                {
                    string retValue = "";
                    try
                    {
                        foreach (ConcatenationItem item in ConcatenatedColumns.Items)
                        {
                            // Items are joined with "+", literals in single quotes and columns in
                            // backticks: the literal "ID-" and the column Code give 'ID-'+`Code`.
                            if (retValue.Length > 0)
                                retValue += "+";
                            if (
                                item.ItemType
                                ==
                                ConcatendatedItemType.String)
                            {
                                retValue += "'" + item.TextValue + "'";
                            }
                            else
                            {
                                retValue += "`" + item.ColumnValue.SourceColumnName + "`";
                            }

                        }
                    }
                    catch (Exception){}
                    // An exception while building, for example from an item without a ColumnValue,
                    // leaves the text built so far as the result.
                    return retValue;
                }
                else if ((LogicItem != null) && (LogicItem.Populated))
                {
                    return "LogicStatement (" + LogicItem.ToString() + ");";
                }
                else if ((AutoIncrementItem != null) && (AutoIncrementItem.Enabled))
                {
                    // A null AppendedText is replaced on the item itself, so reading this property
                    // can change the AutoIncrementItem.
                    if (AutoIncrementItem.AppendedText == null)
                    {
                        AutoIncrementItem.AppendedText = "";
                    }
                    // StartingIndex 1, Ending and "-A" give AutoIncrement (1,Ending,"-A");
                    return "AutoIncrement (" + AutoIncrementItem.StartingIndex + "," +
                        AutoIncrementItem.TextAppendingType + ",\"" + AutoIncrementItem.AppendedText + "\");";
                }
                else if ((MappedColumn != null) && (MappedColumn.SourceColumnName != null)
                         && (MappedColumn.SourceColumnName.Trim() != ""))//Direct
                {
                    return MappedColumn.SourceColumnName;
                }
                else return "`" + DefaultValue + "`"; //Default
            }
        }
    }
}
