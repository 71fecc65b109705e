using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping.Enums
{
    /// <summary>
    /// Custom Barcode Type
    /// </summary>
    public enum BarcodeType
    {
        /// <summary>
        /// The none
        /// </summary>
        [DropDownDisplay("Select")]
        [Description("")]
        NONE = 0,
        /// <summary>
        /// The pdf417
        /// </summary>
        [FSMSEnumValue("01")]
        [DropDownDisplay("PDF 417")]
        [Description("PDF 417")]
        PDF417 = 1,
        /// <summary>
        /// The code128 b
        /// </summary>
        [FSMSEnumValue("02")]
        [DropDownDisplay("Code 128B")]
        [Description("Code 128B")]
        Code128B = 2,
        /// <summary>
        /// The code128 c
        /// </summary>
        [FSMSEnumValue("03")]
        [DropDownDisplay("Code 128C")]
        [Description("Code 128C")]
        Code128C = 3,
        /// <summary>
        /// The codabar
        /// </summary>
        [FSMSEnumValue("04")]        [DropDownDisplay("CODABAR")]
        [Description("CODABAR")]
        CODABAR = 4,
        /// <summary>
        /// The UCC128
        /// </summary>
        [FSMSEnumValue("05")]        [DropDownDisplay("UCC 128")]
        [Description("UCC 128")]
        UCC128 = 5,
        /// <summary>
        /// The postnet
        /// </summary>
        [FSMSEnumValue("06")]        [DropDownDisplay("POSTNET")]
        [Description("POSTNET")]
        POSTNET = 6,
        /// <summary>
        /// The code39
        /// </summary>
        [FSMSEnumValue("07")]        [DropDownDisplay("Code 39")]
        [Description("Code 39")]
        Code39 = 7,
        /// <summary>
        /// The code128
        /// </summary>
        [FSMSEnumValue("08")]        [DropDownDisplay("Code 128")]
        [Description("Code 128")]
        Code128 = 8,
        /// <summary>
        /// The code128 widebar
        /// </summary>
        [FSMSEnumValue("09")]        [DropDownDisplay("Code 128 Widebar")]
        [Description("Code 128 Widebar")]
        Code128Widebar = 9,
        /// <summary>
        /// The QR code
        /// </summary>
        [FSMSEnumValue( "10" )]
        [DropDownDisplay("QR Code")]
        [Description("QR Code")]
        QRCode = 10,
        /// <summary>
        /// The interleaved 2 of 5
        /// </summary>
        [FSMSEnumValue( "11" )]
        [DropDownDisplay("Interleaved 2 of 5")]
        [Description("Interleaved 2 of 5")]
        Interleaved2of5 = 11,
        /// <summary>
        /// The Code93
        /// </summary>
        [FSMSEnumValue( "12" )]
        [DropDownDisplay("Code 93")]
        [Description("Code 93")]
        Code93 = 12,
        [DropDownDisplay("EAN 128")]
        [Description("EAN 128")]
        EAN128 = 13,
        [DropDownDisplay("Extended 39")]
        [Description("Extended 39")]
        EXTENDED39 = 14,
        [DropDownDisplay("Extended 93")]
        [Description("Extended 93")]
        EXTENDED93 = 15,
        [DropDownDisplay("Matrix 2 of 5")]
        [Description("Matrix 2 of 5")]
        MATRIX25 = 16,
        [DropDownDisplay("UPC 12")]
        [Description("UPC 12")]
        UPC12 = 17
    }
}
