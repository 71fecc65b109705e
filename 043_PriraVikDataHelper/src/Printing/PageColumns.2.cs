/*
 * The columns placed on one printed page, in the order ColumnPages.AddItem adds them.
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
