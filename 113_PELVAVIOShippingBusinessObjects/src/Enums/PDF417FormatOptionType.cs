/*
 * PDF417 format choice: None is 0 with a select prompt, PL05 and PL07 are 1 and 2, and Vertical,
 * 3, has no Description.
 */
using System;
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum PDF417FormatOptionType
    {
            [Description("Select a Format Type")]
            None = 0,
            [Description("PL05")]
            PL05 = 1,
            [Description("PL07")]
            PL07 = 2,
            // Names 052's screens use.
            Vertical = 3
    }
}
