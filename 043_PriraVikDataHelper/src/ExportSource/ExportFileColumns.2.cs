/*
 * Decides which columns an export writes: either one pass-through column per source column, or the
 * settings' own configured list.
 */
using System.Collections.Generic;
using System.Data;
using PriraVik.DataHelper.Translation;

namespace PriraVik.DataHelper.ExportSource
{
    public static class ExportFileColumns
    {
        public static List<ExportColumn> Columns(DataTable dt, ExportFileSettings sets)
        {
            List<ExportColumn> retCols = new List<ExportColumn>();
            if (sets.ExportAllFieldsNoTranslations)
            {
                foreach (System.Data.DataColumn col in dt.Columns)
                {
                    // Each generated column maps its source name to the same output name and gets
                    // a width of 50, which fixed-width export uses.
                    ExportColumn ec = new ExportColumn();
                    ec.Mapping = new TranslationMapping();
                    ec.Mapping.MappedColumn = new PriraVik.DataHelper.Translation.DataColumn();
                    ec.Mapping.MappedColumn.SourceColumnName = col.ColumnName;
                    ec.Mapping.OutputColumnName = col.ColumnName;
                    ec.FixedWidth = 50;
                    retCols.Add(ec);
                }
            }
            else
            {
                // Returns the settings' list itself, not a copy, so callers share that same
                // instance.
                return sets.Columns;
            }
            return retCols;
        }
    }
}
