/*
 * Adds the width a column gets on the page and whether its text must be trimmed to fit that width.
 */
using System;
using System.Windows;

namespace PriraVik.DataHelper.Printing
{
	[Serializable]
	public class ColumnToPrintSized : ColumnToPrint
	{
		public double Width { get; set; }
		public bool TrimText { get; set; }
		public ColumnToPrintSized()
		{
			Width = 0;
			TrimText = false;
		}
	}
}
