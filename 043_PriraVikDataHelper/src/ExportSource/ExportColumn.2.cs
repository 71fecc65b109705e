/*
 * Describes one output column of an export: its value mapping, its fixed width, the filler and
 * line-break flags, and an optional barcode.
 */
using System;
using PriraVik.DataHelper.Translation;

namespace PriraVik.DataHelper.ExportSource
{
    [Serializable]
    public class ExportColumn
    {
        public string ID { get; set; }
        public bool FillerColumn { get; set; }
        public bool LineBreakColumn { get; set; }
        public int? FixedWidth { get; set; }
        public TranslationMapping Mapping { get; set; }
        public Printing.Barcode Barcode { get; set; }
        /// <summary>
        /// True only when a barcode is attached and that barcode is itself enabled.
        /// </summary>
        public bool BarcodeEnabled
        {
            get
            {
                if (Barcode == null || !Barcode.Enabled) return false;
                else return true;
            }
        }
        public ExportColumn()
        {
            FixedWidth = null;
            FillerColumn = false;
            Mapping = new TranslationMapping();
            // Each new column gets a fresh GUID string as its ID.
            ID = Guid.NewGuid().ToString();
            LineBreakColumn = false;
            Barcode = null;
        }
    }
}
