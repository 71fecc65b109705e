/*
 * Separates the pre-2007 Excel workbook format from the 2007-and-later format, each with display
 * text.
 */
using System;
using System.ComponentModel;

namespace PriraVik.DataHelper.ImportSource
{
    public enum ExcelVersion
    {
        [Description("Version 97 - 2003")]
        xls9x_2003,
        [Description("Version 2007+")]
        xls_2007Plus
    }
}
