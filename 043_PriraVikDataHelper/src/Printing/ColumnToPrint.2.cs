/*
 * A column chosen for printing: its header, source column name, optional length limit and an
 * optional barcode setting.
 */
using System;

namespace PriraVik.DataHelper.Printing
{
    [Serializable]
    public class ColumnToPrint
    {
        public string Header { get; set; }
        public string ColumnName { get; set; }
        public int? MaxLength { get; set; }

        public Barcode Barcode { get; set; }

        public bool BarcodeEnabled
        {
            get
            {
                // A missing Barcode and a disabled one both count as no barcode.
                if (Barcode == null || !Barcode.Enabled)
                {
                    return false;
                }
                return true;
            }
        }


        public ColumnToPrint()
        {
            Header = "";
            ColumnName = "";
            MaxLength = null;
            Barcode = null;
        }

    }
}
