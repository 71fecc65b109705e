/*
 * Return label methods with display text; None at 0 is the default, and Print, value 4, is shown
 * as "Printed Label".
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    public enum ReturnType
    {
        [Description("Select")]
        None = 0,
        [Description("Email Label")]
        EmailLabel = 1,
        [Description("Express Call Tag")]
        ExpressCallTag = 2,
        [Description("Ground Call Tag")]
        GroundCallTag = 3,
        [Description("Printed Label")]
        Print = 4
    }
}
