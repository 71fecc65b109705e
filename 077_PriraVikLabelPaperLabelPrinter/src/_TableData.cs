/*
 * COM interface naming the row methods ClearRows and AddRow.
 */
using System;
using System.Runtime.InteropServices;

namespace PriraVik.Label.PaperLabelPrinter
{
    [Guid("9FE5B11F-A173-4C4C-9B53-BBAF708470A6")]    
    public interface _TableData
    {
        void ClearRows();
        void AddRow(TableRowData r);
    }
}
