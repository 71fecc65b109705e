/*
 * Builds an in-memory DataTable of translated text from a source table, using the given column
 * list instead of export settings. The result has one text column per distinct output column name,
 * and each row's values come from the column mappings in order.
 */
using System.Collections.Generic;
using System.Data;
using PriraVik.DataHelper.Translation;
using PriraVik.DataHelper.Printing;

namespace PriraVik.DataHelper.ExportSource
{
    public static class ExportDataTable
    {
        public static DataTable ExportFormattedDataTable(System.Data.DataTable source, List<ExportColumn> columns, List<PriraVik.DataHelper.Translation.CustomTranslation> scriptedTranslations, List<PriraVik.DataHelper.Translation.SavedTranslation> savedTranslations)
        {
            DataTable returnValue = new DataTable();
            List<ExportColumn> priorColumns = new List<ExportColumn>();
            foreach (ExportColumn newEC in columns)
            {
                // When two columns share an output name, only the first gets a table column. Later
                // ones are recorded so their values are skipped too, which keeps each row's value
                // count equal to the column count. For example, outputs Id, Name, Id give a table
                // with Id and Name.
                if (returnValue.Columns.Contains(newEC.Mapping.OutputColumnName))
                {
                    priorColumns.Add(newEC);
                }
                else
                {
                    returnValue.Columns.Add(newEC.Mapping.OutputColumnName);
                }
            }
            // A null source gives a table with columns but no rows.
            if (source != null)
            {
                foreach (DataRow dr in source.Rows)
                {
                    List<string> data = new List<string>();
                    foreach (ExportColumn col in columns)
                    {
                        // Contains compares ExportColumn references, because the class does not
                        // override Equals.
                        if (!priorColumns.Contains(col))
                        {
                            string value = "";
                            if (col.FillerColumn || col.Mapping == null)
                            {
                                value = "";
                            }
                            else
                            {
                                value = col.Mapping.GetValue(dr, scriptedTranslations, savedTranslations);
                            }

                            data.Add(value);
                        }
                    }
                    returnValue.Rows.Add(data.ToArray());
                }
            }
            return returnValue;
        }
        
    }
}
