/*
 * Two filing choices, with FTRExemption at 0 as the default for an unset field.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    public enum SEDEEIFilingType
    {
        [Description("FTR Exemption")]
        FTRExemption = 0,
        [Description("AES Citation")]
        AESCitation = 1
    }
}
