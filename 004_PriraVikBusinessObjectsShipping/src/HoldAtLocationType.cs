/*
 * Hold-at-location choices: None (0) with only display and description texts, then two location
 * kinds coded "E" (1) and "O" (2).
 */
using System.ComponentModel;

using PriraVik.BusinessObjects.UserProfile;

namespace PriraVik.BusinessObjects.Shipping
{
    public enum HoldAtLocationType
    {
        [DropDownDisplay("Select")]
        [Description("None")]
        None,
        [FSMSEnumValue("E")]
        [DropDownDisplay("PriraVik Express Location")]
        [Description("PriraVik Express Location")]
        PriraVikExpress,
        [FSMSEnumValue("O")]
        [DropDownDisplay("PriraVik Office Location")]
        [Description("PriraVik Office Location")]
        PriraVikOffice
    }
}
