/*
 * Lists deployment levels, with production as the default zero value, each labelled for drop-down
 * display and description.
 */
using System.ComponentModel;

namespace PriraVik.Reporting.Service.BusinessObjects
{
    public enum Levels
    {
        [DropDownDisplay("Production")]
        [Description("Production")]
        production = 0,

        [DropDownDisplay("Stage")]
        [Description("Stage")]
        stage = 1,
    }
}
