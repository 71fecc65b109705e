/*
 * Lists the carrier service lines, each with a label and Description but no code. No value is
 * explicit, so Express is 0 and None, declared last, is 4.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The Service Line of the carrier.
    /// </summary>
    public enum CarrierType
    {
        [DropDownDisplay("E - PriraVik Express" ), Description("PriraVik Express")]
        Express,
        [DropDownDisplay("G - PriraVik Ground" ), Description("PriraVik Ground")]
        Ground,
        [DropDownDisplay("S - PriraVik SmartPost" ), Description("PriraVik SmartPost")]
        SmartPost,
        [DropDownDisplay("F - PriraVik Freight" ), Description("PriraVik Freight")]
        Freight,
        /// <summary>
        /// Because None comes last, default(CarrierType) is Express, not None; "nothing chosen"
        /// must be set explicitly.
        /// </summary>
        [DropDownDisplay("Select" ), Description("None")]
        None
    }
}
