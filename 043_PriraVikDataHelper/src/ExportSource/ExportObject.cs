/*
 * Front end for exports: a single object, a typed list of objects or a DataTable is turned into a
 * DataTable and passed to ExportDataTableToFile. Row progress passes through two private handlers
 * before reaching RowExported here.
 */
using System;
using System.Collections.Concurrent;
using PriraVik.DataHelper.Translation;
using System.Collections.Generic;
using System.Data;

namespace PriraVik.DataHelper.ExportSource
{
    public class ExportObject
    {
        #region progress

        public event EventHandler<RowExportedEventArgs> RowExported;

        #endregion

        #region export

        public void Export(object o, ExportFileSettings settings, string fileName, List<CustomTranslation> scriptedTranslations, List<SavedTranslation> savedTranslations = null)
        {
            // turn object into datatable to perform a file export
            DataTable dt = ObjectToDataTable.ObjectToTable(o);

            // A missing saved-translation list becomes an empty one, so every path hands a
            // non-null list to the exporters; scriptedTranslations is passed on unchanged.
            if (savedTranslations == null)
            {
                savedTranslations = new List<SavedTranslation>();
            }

            Export(dt, settings, fileName,scriptedTranslations,savedTranslations);

        }

        /// <summary>
        /// The list overload also needs the item type, which is passed to ObjectsToTable to build
        /// the table.
        /// </summary>
        public void Export(System.Collections.Generic.List<object> o, ExportFileSettings settings, string fileName, Type exportItemType, List<CustomTranslation> scriptedTranslations, List<SavedTranslation> savedTranslations = null)

        {
            if (savedTranslations == null)
            {
                savedTranslations = new List<SavedTranslation>();
            }

            // turn object into datatable to perform a file export
            DataTable dt = ObjectToDataTable.ObjectsToTable(o, exportItemType);

            Export(dt, settings, fileName, scriptedTranslations,savedTranslations);

        }

        public void Export(DataTable source, ExportFileSettings settings, string fileName, List<CustomTranslation> scriptedTranslations, List<SavedTranslation> savedTranslations = null)
        {

            // Creating a new dispatcher on each call means handlers never pile up across repeated
            // exports.
            ExportDataTableToFile dTable = new ExportDataTableToFile();

            if (savedTranslations == null)
            {
                savedTranslations = new List<SavedTranslation>();
            }

            dTable.RowExported += new EventHandler<RowExportedEventArgs>(ed_RowExported);

            dTable.ExportFile(source, settings, fileName, scriptedTranslations, savedTranslations);
        }

        /// <summary>
        /// Forwards to ie_RowExported, which raises RowExported only when something is subscribed,
        /// with a fresh object as sender.
        /// </summary>
        private void ed_RowExported(object sender, RowExportedEventArgs e)
        {
            ie_RowExported(new Object(), e);
        }

        #endregion

        private void ie_RowExported(object sender, RowExportedEventArgs e)
        {
            if (RowExported != null)
            {
                RowExported(new Object(), e);
            }
        }
    }

}
