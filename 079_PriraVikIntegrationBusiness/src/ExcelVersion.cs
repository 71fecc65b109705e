/*
 * Excel workbook formats, with 97–2003 as 0 and 2007+ as 1, each carrying its display description.
 */
using System.ComponentModel;

namespace PriraVik.Integration.Business
{
    public enum ExcelVersion
    {
        [Description("Version 97 - 2003")]
        xls9x_2003 = 0,
        [Description("Version 2007+")]
        xls_2007Plus = 1
    }
}
