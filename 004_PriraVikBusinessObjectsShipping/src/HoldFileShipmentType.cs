/*
 * Hold file shipment kinds, numbered from Label = 0 to LTL = 6; the Descriptions give the wording
 * shown, such as "Outbound" for Label.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    public enum HoldFileShipmentType
    {
        [Description("Outbound")]
        Label,
        [Description("Outbound IPD")]
        IPD,
        [Description("Return Email")]
        EmailReturn,
        [Description("Return Tag")]
        ReturnTag,
        [Description("Return printed")]
        PrintedReturn,
        [Description("Outbound and Return")]
        ReturnAndLabel,
        [Description("LTL")]
        LTL
    }
    
}
