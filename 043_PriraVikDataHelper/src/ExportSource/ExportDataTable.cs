/*
 * Builds an in-memory DataTable of string columns, named by each column's output name. It fills
 * the table with the same mapped values the file exporters would write, one row per source row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PriraVik.DataHelper.Translation;

namespace PriraVik.DataHelper.ExportSource
{
    public static class ExportDataTable
    {
        public static DataTable ExportFormattedDataTable(DataTable source, List<ExportColumn> columns, List<CustomTranslation> scriptedTranslations, List<SavedTranslation> savedTranslations)
        {
            DataTable ret = new DataTable();


            // When two columns share an output name, only the first gets a DataTable column. Later
            // ones are recorded here and skipped when values are gathered, so each value array
            // lines up with the table's columns.
            List<ExportColumn> dupColumnsToIgnore = new List<ExportColumn>();

            // Add columns to return datatable
            foreach (ExportColumn column in columns)
            {
                if (ret.Columns.Contains(column.Mapping.OutputColumnName))
                {
                    dupColumnsToIgnore.Add(column);
                }
                else
                {
                    ret.Columns.Add(column.Mapping.OutputColumnName);
                }
            }

            // A null source returns the column schema with no rows.
            if (source != null)
            {
                foreach (DataRow row in source.Rows)
                {
                    List<string> vals = new List<string>();

                    foreach (ExportColumn column in columns)
                    {
                        if (!dupColumnsToIgnore.Contains(column))
                        {
                            string val = "";

                            // Filler and unmapped columns still occupy their slot with an empty
                            // string.
                            if (column.FillerColumn || column.Mapping == null)
                            {
                                // filler column, blank value
                                val = "";
                            }
                            else
                            {
                                val = column.Mapping.GetValue(row, scriptedTranslations, savedTranslations);
                            }

                            vals.Add(val);
                        }
                    }

                    // add row to return datatable
                    ret.Rows.Add(vals.ToArray());
                }
            }

            return ret;
        }
    }

}
