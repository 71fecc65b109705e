/*
 * Enumerates declaration kinds with values 0 to 9 set explicitly, each with a display text and a
 * Description and none with an FSMSEnumValue code. NONE is the default value; it shows as Select
 * but is described as None.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping.Enums
{
    /// <summary>
    /// FIMS_Declaration
    /// </summary>
    public enum FIMS_Declaration
    {
        /// <summary>
        /// select
        /// </summary>
        [DropDownDisplay("Select")]
        [Description("None")]
        NONE = 0,
        /// <summary>
        /// gift
        /// </summary>
        [DropDownDisplay("G - Gift")]
        [Description("Gift")]
        Gift = 1,
        /// <summary>
        /// documents
        /// </summary>
        [DropDownDisplay("D - Documents")]
        [Description("Documents")]
        Documents = 2,
        /// <summary>
        /// samples
        /// </summary>
        [DropDownDisplay("S - Samples")]
        [Description("Samples")]
        Samples = 3,
        /// <summary>
        /// other
        /// </summary>
        [DropDownDisplay("O - Other")]
        [Description("Other")]
        Other = 4,
        // The declarations the shipping screen offers (022's FIMSDeclarations list).
        [DropDownDisplay("Unknown")]
        [Description("Unknown")]
        Unknown = 5,
        /// <summary>
        /// Like Unknown, this and the later members use the bare Description as display text,
        /// without the one-letter prefix that the first four choices use, such as "G - Gift".
        /// </summary>
        [DropDownDisplay("Not Required")]
        [Description("Not Required")]
        NotRequired = 6,
        [DropDownDisplay("Risk")]
        [Description("Risk")]
        Risk = 7,
        [DropDownDisplay("Customs")]
        [Description("Customs")]
        Customs = 8,
        /// <summary>
        /// CustomsNotRequired holds the highest value, 9; since every value in this enum is
        /// explicit, a new member needs its own number.
        /// </summary>
        [DropDownDisplay("Customs Not Required")]
        [Description("Customs Not Required")]
        CustomsNotRequired = 9
    }
}
