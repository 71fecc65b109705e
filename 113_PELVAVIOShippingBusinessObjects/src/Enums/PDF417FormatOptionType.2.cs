/*
 * PDF417 format choice in which None (0) shows a prompt, PL05 is 1 and PL07 is 2.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum PDF417FormatOptionType
    {
        [Description("Select a Format Type")] None = 0,
        [Description("PL05")] PL05 = 1,
        [Description("PL07")] PL07 = 2,
    }
}
