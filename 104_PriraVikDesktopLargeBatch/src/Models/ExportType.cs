/*
 * Lists export file formats with display descriptions; Excel is 0, CSV 1, TAB 2.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.LargeBatch.Models
{
    public enum ExportType
    {
        [Description("Excel 2017+")]
        Excel,
        [Description("CSV - Comma Seperated Values")]
        CSV,
        [Description("TXT - Tab Delimited File")]
        TAB
    }
}
