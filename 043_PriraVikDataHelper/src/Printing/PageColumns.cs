/*
 * Holds the ordered list of sized columns placed side by side on one page; ColumnPages fills it.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.DataHelper.Printing
{
	[Serializable]
	public class PageColumns
	{
		public List<ColumnToPrintSized> ColumnsOnPage { get; set; }

		public PageColumns()
		{
			ColumnsOnPage = new List<ColumnToPrintSized>();
		}
	}
}
