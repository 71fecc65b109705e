using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping.Enums
{
    /// <summary>
    /// CustomLabelTypeIndicator
    /// </summary>
    public enum CustomLabelTypeIndicator
    {
        /// <summary>
        /// The none
        /// </summary>
        [DropDownDisplay("Select")]
        [Description("Select")]
        NONE = 0,
        /// <summary>
        /// draw line
        /// </summary>
        [FSMSEnumValue("01")]        [DropDownDisplay("Line")]
        [Description("Line")]
        Line = 1,
        /// <summary>
        /// print content of image
        /// </summary>
        [FSMSEnumValue("02")]        [DropDownDisplay("Graphic")]
        [Description("Graphic")]
        Graphic = 2,
        /// <summary>
        /// text entry
        /// </summary>
        [FSMSEnumValue("03")]        [DropDownDisplay("Text Entry")]
        [Description("Text Entry")]
        TextEntry = 3,
        /// <summary>
        /// draw barcode
        /// </summary>
        [FSMSEnumValue("04")]        [DropDownDisplay("Barcode")]
        [Description("Barcode")]
        Barcode = 4,
        /// <summary>
        /// submits a message to the printer to invoke special label formats
        /// </summary>
        [FSMSEnumValue("05")]
        [DropDownDisplay("Message")]
        [Description("Message")]
        Message = 5,
        [DropDownDisplay("Box")]
        [Description("Box")]
        Box = 6,
        [DropDownDisplay("Text Box")]
        [Description("Text Box")]
        TextBox = 7
    }
}
