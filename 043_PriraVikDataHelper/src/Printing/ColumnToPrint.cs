/*
 * Describes one printable column by its data column name, header and optional barcode.
 * BarcodeEnabled is true only when a barcode is present and its Enabled flag is set.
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
				if (Barcode == null || Barcode.Enabled == false)
				{
					return false;
				}
				return true;
			}
		}
		public ColumnToPrint()
		{
			this.Header = "";
			this.ColumnName = "";
			MaxLength = null;
			Barcode = null;
		}
	}
}
