/*
 * Exports a single object, a list of objects or a DataTable to a file. Object input is first
 * turned into a DataTable by ObjectToDataTable. Every overload then ends in the DataTable
 * overload, which hands the work to ExportDataTableToFile. A missing savedTranslations list is
 * replaced by an empty one, while scriptedTranslations is passed on as given.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace PriraVik.DataHelper.ExportSource
{
    public class ExportObject
    {
        public void Export(object o, ExportFileSettings settings, string fileName, List<PriraVik.DataHelper.Translation.CustomTranslation> scriptedTranslations, List<PriraVik.DataHelper.Translation.SavedTranslation> savedTranslations = null)
        {
            DataTable dt = ObjectToDataTable.ObjectToTable(o);
            if (savedTranslations == null) { savedTranslations = new List<Translation.SavedTranslation>(); }
            Export(dt, settings, fileName, scriptedTranslations, savedTranslations);
        }
        public void Export(List<object> o, ExportFileSettings settings, string fileName, Type exportItemType, List<PriraVik.DataHelper.Translation.CustomTranslation> scriptedTranslations, List<PriraVik.DataHelper.Translation.SavedTranslation> savedTranslations = null)
        {
            if (savedTranslations == null) { savedTranslations = new List<Translation.SavedTranslation>(); }
            DataTable dt = ObjectToDataTable.ObjectsToTable(o, exportItemType);
            Export(dt, settings, fileName, scriptedTranslations, savedTranslations);
        }
        public void Export(DataTable source, ExportFileSettings settings, string fileName, List<PriraVik.DataHelper.Translation.CustomTranslation> scriptedTranslations, List<PriraVik.DataHelper.Translation.SavedTranslation> savedTranslations = null)
        {
            // A new ExportDataTableToFile is created for each call, so handlers never pile up
            // across exports.
            ExportDataTableToFile edt = new ExportDataTableToFile();
            if (savedTranslations == null) { savedTranslations = new List<Translation.SavedTranslation>(); }
            // Row events travel from the concrete exporter through ExportDataTableToFile and the
            // two handlers below to this object's RowExported, with a new sender object at each
            // hop.
            edt.RowExported += new EventHandler<RowExportedEventArgs>(ed_RowExported);
            edt.ExportFile(source, settings, fileName, scriptedTranslations, savedTranslations);
        }

        void ed_RowExported(object sender, RowExportedEventArgs e)
        {
            ie_RowExported(new Object(), e);
        }

        void ie_RowExported(object sender, RowExportedEventArgs e)
        {
            if (RowExported != null)
            {
                RowExported(new Object(), e);
            }
        }
        public event EventHandler<RowExportedEventArgs> RowExported;
    }
}
