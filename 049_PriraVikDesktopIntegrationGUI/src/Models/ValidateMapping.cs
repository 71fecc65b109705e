/*
 * Checks import mappings against the columns of a data table and returns a text report, one line
 * for each missing column a mapping refers to. An empty string means nothing was found, and is
 * also the result when either argument is null. Direct mappings are checked by source column name,
 * also tried with spaces removed. Concatenations check each data-column part, and logic mappings
 * check each statement item's column. Sources whose mapped column name contains "IntegrationKey"
 * or the unparsed marker are exempt for direct and concatenated mappings, but not for logic ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Data;
using PriraVik.DataHelper;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using PriraVik.DataHelper.Table;

using PriraVik.BusinessObjects;
using DataColumn = System.Data.DataColumn;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    public static class ValidateMapping
    {
        /// <summary>
        /// A substring that, like "IntegrationKey", exempts a mapping from the missing-column
        /// check.
        /// </summary>
        private static string unparsed = "->IntegrationIDUnparsed";

        public static string TestMapping(List<ImportMapping> mapping, DataColumnCollection col1)
        {
            if( mapping == null || col1 == null)
            {
                return "";
            }
            List<string> cols = new List<string>();
            
            // Column names are compared exactly and case-sensitively, since List<string>.Contains
            // uses ordinal string equality.
            foreach (DataColumn c in col1)
            {
                cols.Add(c.ColumnName);
            } 
            
            string message = "";
            
            foreach (ImportMapping im in mapping)
            {
                if (im.Source != null)
                {
                    switch (im.Source.ColumnType)
                    {
                        case TranslationMappingType.Concatenation:
                            foreach (ConcatenationItem ci in im.Source.ConcatenatedColumns.Items)
                            {
                                if (ci.ItemType == ConcatendatedItemType.DataColumn)
                                {
                                    // Blank part names are skipped. The exemption is judged by the
                                    // mapping's MappedColumn name, not by the part's own name.
                                    if (ci.Name.Trim() != "" && !cols.Contains(ci.Name))
                                    {
                                        if (!(im.Source.MappedColumn.SourceColumnName.Contains("IntegrationKey") || im.Source.MappedColumn.SourceColumnName.Contains(unparsed)))
                                        {
                                            message += im.DestinationPath + " concatenated mapped to:  " + ci.Name + " mapping failed" + Environment.NewLine;
                                        }
                                    }
                                    
                                }
                            }
                            break;
                        case TranslationMappingType.Direct:
                            // A source "Order Id" passes when the table has "OrderId", but "order
                            // id" would not.
                            if (!cols.Contains(im.Source.MappedColumn.SourceColumnName) &&
                                !cols.Contains(im.Source.MappedColumn.SourceColumnName.Replace(" ", "").Trim()))
                            {
                                if (!(im.Source.MappedColumn.SourceColumnName.Contains("IntegrationKey") || im.Source.MappedColumn.SourceColumnName.Contains(unparsed)))
                                {
                                    message += im.DestinationPath + "  mapped to:  " + im.Source.MappedColumn.SourceColumnName + " mapping failed" + Environment.NewLine;
                                }
                            }
                            break;
                        case TranslationMappingType.Logic:
                            foreach (LogicCombinedStatement s in im.Source.LogicItem.Statements)
                            {
                                foreach (PriraVik.DataHelper.Translation.LogicItem li in s.Items)
                                {
                                    // Null or blank logic columns are skipped, and no exemption
                                    // applies here.
                                    if (li.Column != null && li.Column.SourceColumnName != null && li.Column.SourceColumnName.Trim() != "" &&
                                        !cols.Contains(li.Column.SourceColumnName))
                                    {
                                        message += im.DestinationPath + " logic mapped to:  " + li.Column.SourceColumnName + " mapping failed" + Environment.NewLine;
                                    }
                                }
                            }
                            break;
                        // Other mapping types are not checked and add nothing to the report.
                        default:
                            break;
                    }
                }
            }
            return message;
        }
    }
}
