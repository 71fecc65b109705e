namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Represents the type of printer used to print shipping labels.
    ///  These types define the printing output behavior.
    /// </summary>
    public enum PrinterTypes
    {
        /// <summary>
        /// No printer.
        /// </summary>
        [FSMSEnumValue("N")]
        NoLabel=0,
        
        /// <summary>
        /// Thermal printer.
        /// </summary>
        [FSMSEnumValue("T")]
        ThermalLabel=1,

        /// <summary>
        /// 2-D bar code printer.
        /// </summary>
        [FSMSEnumValue("B")]
        TwoDBarcodeCustomLabel=2,

        /// <summary>
        /// Thermal Printer
        /// </summary>
        [FSMSEnumValue("F")]
        ThermalLabelMultipleFiles=3,

        /// <summary>
        /// TheremalLabelSingleFile
        /// </summary>
        [FSMSEnumValue("S")]
        TheremalLabelSingleFile=4
    }
}
