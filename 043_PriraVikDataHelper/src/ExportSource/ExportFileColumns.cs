using System.Collections.Generic;
using System.Linq;
using System.Data;
using PriraVik.DataHelper.Translation;

namespace PriraVik.DataHelper.ExportSource
{
    public static class ExportFileColumns
    {
        /// <summary>
        /// compiles a list of export columns from either a pre defined list of export columns or
        /// if ExportAllFieldsNoTranslations = true then will export every field in the datatable
        /// the datatable will be from the user preview import into the app
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="sets"></param>
        /// <returns></returns>
        public static List<ExportColumn> Columns(DataTable dt, ExportFileSettings sets)
        {
            List<ExportColumn> ret = new List<ExportColumn>();

            // This path reads dt.Columns, so dt must not be null here.
            if(sets.ExportAllFieldsNoTranslations)
            {
            foreach (System.Data.DataColumn column in dt.Columns)
            {
                ExportColumn ec = new ExportColumn();

                // The output name equals the source column name, and no translations are attached.
                ec.Mapping = new TranslationMapping();

                ec.Mapping.MappedColumn = new PriraVik.DataHelper.Translation.DataColumn();

                ec.Mapping.MappedColumn.SourceColumnName = column.ColumnName;
                ec.Mapping.OutputColumnName = column.ColumnName;

                // will not be used, but just some default value
                ec.FixedWidth = 50;
                // In a fixed-width export, each column built here is padded or cut to 50
                // characters.
                ret.Add(ec);
            }
            }
            else
            {
                // Returns the settings' own list rather than a copy, so changes to the result
                // change the settings.
                ret = sets.Columns;
            }

            return ret;
        }
    }
}
