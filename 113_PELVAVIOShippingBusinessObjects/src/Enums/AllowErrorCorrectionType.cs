/*
 * A Yes/No choice numbered from 1, so zero is not a defined member.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum AllowErrorCorrectionType
    {
        [Description("No")]
        No = 1,
        [Description("Yes")]
        Yes = 2
    }
}
