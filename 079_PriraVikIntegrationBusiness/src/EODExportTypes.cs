/*
 * Export scopes for EOD exports, numbered in steps of five from 5. None is 0 and displays as
 * Select.
 */
using System.ComponentModel;

namespace PriraVik.Integration.Business
{
    public enum EODExportTypes
    {
        [Description("Select")]
        None,
        [Description("All since last export")]
        AllSinceLastExport = 5,
        [Description("Date range")]
        DateRange = 10,
        [Description("Everything")]
        Everything = 15
    }
}
