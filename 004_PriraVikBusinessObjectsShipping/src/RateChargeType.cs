using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Type of rate charge type.  Depending on the type specified various charges may or may not be included.
    /// </summary>
    public enum RateChargeType
    {

        /// <summary>
        /// Not selected
        /// </summary>
        [DropDownDisplay("Select")][Description("None")]
        None =0,

        /// <summary>
        /// Base charge.
        /// </summary>
        [DropDownDisplay("Base Charge")][Description("Base Charge")]
        BaseCharge = 1,

        /// <summary>
        /// Net charge.
        /// </summary>
        [DropDownDisplay("Net Charge")][Description("Net Charge")]
        NetCharge = 2,
        
        /// <summary>
        /// Net charge excluding taxes.
        /// </summary>
        [DropDownDisplay("Net Charge Excluding Taxes")][Description("Net Charge Excluding Taxes")]
        NetChargeExcludingTaxes = 3,

        /// <summary>
        /// Net freight.
        /// </summary>
        [DropDownDisplay("Net Freight")][Description("Net Freight")]
        NetFreight = 4
    }
}
