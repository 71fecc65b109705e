/*
 * Sets the contract both exporters share: ExportFile writes a DataTable to a named file, and
 * RowExported reports each row's delimited text, source row and index. A new RowExportedEventArgs
 * starts with empty text, no row and index -1.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace PriraVik.DataHelper.ExportSource
{
    public interface IExportDataTable
    {
        event EventHandler<RowExportedEventArgs> RowExported;
        void ExportFile(DataTable source, ExportFileSettings settings, string fileName, List<Translation.CustomTranslation> scriptedTranslations, List<Translation.SavedTranslation> savedTranslations);
    }

    public class RowExportedEventArgs : EventArgs
    {
        public string ExportedRow {get; set;}
        public DataRow Row {get; set; }
        public int RowIndex {get; set;}

        public RowExportedEventArgs()
        {
        ExportedRow = "";
        Row = null;
        RowIndex = -1;
        }
    }
}
