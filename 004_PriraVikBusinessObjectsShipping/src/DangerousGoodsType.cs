/*
 * Classifies a shipment's dangerous-goods content. Each real member has a one-letter code, A, I,
 * E, Q, Y or N, which is unrelated to its value of 1 to 6. NONE (0) is the "Select" entry and has
 * no code.
 */
using System.ComponentModel;


namespace PriraVik.BusinessObjects.Shipping
{
    public enum DangerousGoodsType
    {
        [DropDownDisplay("Select")]
        [Description("None")]
        NONE = 0,
        [FSMSEnumValue("A")]
        [DropDownDisplay("A - Accessible")]
        [Description("Accessible")]
        Accessible = 1,
        [FSMSEnumValue("I")]
        [DropDownDisplay("I - Inaccessible")]
        [Description("Inaccessible")]
        Inaccessible = 2,
        [FSMSEnumValue("E")]
        [DropDownDisplay("E - Excepted Quantities")]
        [Description("Excepted Quantities")]
        Excepted_Quantities = 3,
        [FSMSEnumValue("Q")]
        [DropDownDisplay("Q - Excepted Package Radioactive Reportable Quantity (EPRRQ)")]
        [Description("Excepted Package Radioactive Reportable Quantity (EPRRQ)")]
        EPRRQ = 4,
        /// <summary>
        /// Y and N state only whether the shipment has hazardous material. A, I, E and Q above
        /// describe its kind, and all six share this one enum.
        /// </summary>
        [FSMSEnumValue("Y")]
        [DropDownDisplay("Y - Shipment contains Dangerous Goods/HazMat")]
        [Description("Shipment contains Dangerous Goods/HazMat")]
        Shipment_Contains_DGHAZ = 5,
        [FSMSEnumValue("N")]
        [DropDownDisplay("N - Shipment contains no HazMat")]
        [Description("Shipment contains no HazMat")]
        Shipment_Contains_NoHaz = 6
    }
}
