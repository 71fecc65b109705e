/*
 * Lists the output formats an export can target, each with a Description text for display; None
 * means no format was chosen.
 */
using System.ComponentModel;

namespace PriraVik.DataHelper.ExportSource
{
    public enum ExportFileType
    {
        [Description("Unselected")]
        None,
        [Description("Delimited")]
        Delimited,
        [Description("Fixed Length")]
        Fixed,
        [Description("Excel 2010")]
        Excel,
        [Description("XML")]
        XML,
        [Description("HTML")]
        HTML
    }
}
