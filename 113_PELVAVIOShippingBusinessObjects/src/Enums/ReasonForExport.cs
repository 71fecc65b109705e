/*
 * Export reason with Description text: None, 0, is both the Select placeholder and the default,
 * and Gift through Samples run from 1 to 4.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum ReasonForExport
    {
        [Description("Select")]
        None = 0,
        [Description("Gift")]
        Gift = 1,
        [Description("Return")]
        Return = 2,
        [Description("Sale")]
        Sale = 3,
        [Description("Samples")]
        Samples = 4
    }
}
