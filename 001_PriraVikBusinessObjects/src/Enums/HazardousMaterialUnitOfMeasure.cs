/*
 * Lists the units a hazardous-material quantity can be given in, each base member with display
 * text in a Description attribute. Alias names reuse a base member's value, and the cubic units at
 * 10 to 12 carry no Description.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    public enum HazardousMaterialUnitOfMeasure
    {
        /// <summary>
        /// NONE is 0, so an unset field of this type reads as NONE.
        /// </summary>
        [Description("None Selected")]
        NONE = 0,
        [Description("Gallon")]
        GAL = 1,
        [Description("GRAM")]
        GR = 2,
        [Description("Kilogram")]
        KG = 3,
        [Description("Liter")]
        L = 4,
        [Description("Ounce")]
        OZ = 5,
        [Description("Pound")]
        LB = 6,
        [Description("Quart")]
        QT = 7,
        [Description("Pint")]
        PT = 8,
        [Description("Mililiter")]
        ML = 9,
        // Further names that callers use.
        [Description("Gallon")]
        Gallons = GAL,
        /// <summary>
        /// Gallons and Gallon both equal GAL (1), so ToString on 1 may return any of the three
        /// names; compare values, not names.
        /// </summary>
        [Description("Gallon")]
        Gallon = GAL,
        [Description("GRAM")]
        Gram = GR,
        [Description("Kilogram")]
        Kilogram = KG,
        [Description("Kilogram")]
        Kg = KG,
        [Description("Liter")]
        Liter = L,
        [Description("Pound")]
        Pound = LB,
        [Description("Quart")]
        US_Quart = QT,
        // The cubic units, numbered as 004's (022 carries a unit over by its value).
        CU_ft = 10,
        CU_m = 11,
        CU_yd = 12
    }
}
