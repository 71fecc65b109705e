/*
 * Units for hazardous material quantities, each pinned to an explicit number from NONE = 0 to
 * CU_YD = 12. Most carry a short unit code plus a drop-down label with its own leading letter,
 * such as "R - Gram" with the code "g", so the label letter cannot be derived from the code.
 */
using System.ComponentModel;

using PriraVik.BusinessObjects.UserProfile;

namespace PriraVik.BusinessObjects.Shipping
{
    public enum HazardousMaterialUnitOfMeasure
    {
        [DropDownDisplay("Select")]
        [Description("None")]
        NONE = 0,
        /// <summary>
        /// GALLON has a code but no DropDownDisplay.
        /// </summary>
        [FSMSEnumValue("gal")]
        [Description("Gallon")]
        GALLON = 1,
        [FSMSEnumValue("g")]
        [DropDownDisplay("R - Gram")]
        [Description("Gram")]
        GRAM = 2,
        [FSMSEnumValue("kg")]
        [DropDownDisplay("K - Kilogram")]
        [Description("Kilogram")]
        KILOGRAM = 3,
        [FSMSEnumValue("L")]
        [DropDownDisplay("L - Liter")]
        [Description("Liter")]
        LITER = 4,
        [FSMSEnumValue("oz")]
        [DropDownDisplay("O - Ounce")]
        [Description("Ounce")]
        OUNCE = 5,
        [FSMSEnumValue("lb")]
        [DropDownDisplay("P - Pound")]
        [Description("Pound")]
        POUND = 6,
        [FSMSEnumValue("qt")]
        [DropDownDisplay("Q - Quart")]
        [Description("Quart")]
        QUART = 7,
        [FSMSEnumValue("pt")]
        [DropDownDisplay("N - Pint")]
        [Description("Pint")]
        PINT = 8,
        [FSMSEnumValue("ml")]
        [DropDownDisplay("M - Milliliter")]
        [Description("Milliliter")]
        MILLILITER = 9,
        /// <summary>
        /// The three volume units, numbered 10 to 12, carry only a Description, with no code or
        /// drop-down label.
        /// </summary>
        [Description("Cubic Feet")]
        CU_FT = 10,
        [Description("Cubic Meters")]
        CU_M = 11,
        [Description("Cubic Yards")]
        CU_YD = 12
    }
}
