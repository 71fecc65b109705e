using System;
using System.Linq;
using PriraVik.DataHelper.Translation;

namespace PriraVik.DataHelper.ExportSource
{
    /// <summary>
    /// One output column. It is serialized as part of a saved export template.
    /// </summary>
    [Serializable]
    public class ExportColumn
    {
        public string ID { get; set; }

        /// <summary>
        /// Is a column to be placed in the export as a filler and no thrown away because it cannot be mapped
        /// </summary>
        public bool FillerColumn { get; set; }
        
        /// <summary>
        /// is a column to tell the export to place a line break custom field
        /// </summary>
        public bool LineBreakColumn { get; set; }
        /// <summary>
        /// Length of export column for fixed width files
        /// </summary>
        public int? FixedWidth { get; set; }

        /// <summary>
        /// Column created from source and translation
        /// </summary>
        public TranslationMapping Mapping { get; set; }

        /// <summary>
        /// Barcode functionality for exports to print barcode text on label
        /// </summary>
        public Printing.Barcode Barcode { get; set; }


        /// <summary>
        /// Does the column have barcodes enabled
        /// </summary>
        public bool BarcodeEnabled
        {
            // False when no barcode is set or when it is turned off.
            get
            {
                if (Barcode == null || !Barcode.Enabled)
                {
                    return false;
                }

                return true;
            }
        }

        public ExportColumn()
        {
            // The fixed-width export treats a null width as zero, so the column writes nothing
            // there.
            FixedWidth = null;

            FillerColumn = false;

            // Mapping starts non-null and is null only if set so explicitly.
            Mapping = new TranslationMapping();

            // Each instance gets a fresh identifier. Deserialization overwrites it when the XML
            // carries one.
            ID = Guid.NewGuid().ToString();

            LineBreakColumn = false;

            Barcode = null;
        }
    }
}
