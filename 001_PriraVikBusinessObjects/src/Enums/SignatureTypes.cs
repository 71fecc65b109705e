/*
 * Signature options with display text, valued 1 to 4; NONE at 0 shows as "Select" and is the
 * default.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    public enum SignatureTypes
    {
        [Description("Select")]
        NONE = 0,
        [Description("Deliver Without Signature")]
        DelWithOut = 1,
        [Description("Indirect Signature Required")]
        Indirect = 2,
        [Description("Direct Signature Required")]
        Direct = 3,
        [Description("Adult Signature Required")]
        Adult = 4
    }
}
