/*
 * Says whether an entered value is per unit or a total, with Description text for each.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    [System.Serializable]
    public enum EntryMethod
    {
        [Description("Unit")]
        UNIT = 10,
        [Description("Total")]
        TOTAL = 20
    }
}
