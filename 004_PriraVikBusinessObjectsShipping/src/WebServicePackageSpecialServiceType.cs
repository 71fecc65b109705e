/*
 * Lists package special service types, with NONE at 0 and the rest at 300 to 340 in steps of five.
 * Each member after NONE has a Description and a WebServicesTranslation text written in upper case
 * with underscores.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    public enum WebServicePackageSpecialServiceType
    {
        /// <summary>
        /// NONE alone has a DropDownDisplay text and no translation; 000 is plain decimal zero.
        /// </summary>
        [DropDownDisplay("Select Package Special Service Type")]
        [Description("None")]
        NONE = 000,
        [Description("Alcohol")]
        [WebServicesTranslation("ALCOHOL")]
        Alcohol = 300,
        [Description("Appointment Delivery")]
        [WebServicesTranslation("APPOINTMENT_DELIVERY")]
        AppointmentDelivery = 305,
        [Description("Battery")]
        [WebServicesTranslation("BATTERY")]
        Battery = 310,
        /// <summary>
        /// COD, DangerousGoods and DryIce use the same translation texts as members of
        /// WebServiceSpecialServiceType but have different numbers; COD is 315 here and 20 there.
        /// </summary>
        [Description("COD")]
        [WebServicesTranslation("COD")]
        COD = 315,
        [Description("Dangerous Goods")]
        [WebServicesTranslation("DANGEROUS_GOODS")]
        DangerousGoods = 320,
        [Description("Dry Ice")]
        [WebServicesTranslation("DRY_ICE")]
        DryIce = 325,
        [Description("Non Standard Container")]
        [WebServicesTranslation("NON_STANDARD_CONTAINER")]
        NonStandardContainer = 330,
        [Description("Priority Alert")]
        [WebServicesTranslation("PRIORITY_ALERT")]
        PriorityAlert = 335,
        [Description("Signature Option")]
        [WebServicesTranslation("SIGNATURE_OPTION")]
        SignatureOption = 340
    }
}
