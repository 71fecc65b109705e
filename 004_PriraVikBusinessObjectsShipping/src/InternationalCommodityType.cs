/*
 * Two content kinds, Document (0) and Commodities (1), with drop-down and description texts but no
 * FSMSEnumValue.
 */
using System.ComponentModel;

using PriraVik.BusinessObjects.UserProfile;

namespace PriraVik.BusinessObjects.Shipping
{
    public enum InternationalCommodityType
    {
        [DropDownDisplay("D - Document")]
        [Description("Document")]
        Document,
        [DropDownDisplay("C - Commodities")]
        [Description("Commodities")]
        Commodities
    }
}
