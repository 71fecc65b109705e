namespace PriraVik.BusinessObjects.Shipping
{    
    /// <summary>
    /// Enum of Label/Report Types - used to communicate the type - eltron printer, zebra printer, DIB, PNG, etc.
    /// </summary>
    public enum LabelTypes
    {
        /// <summary>
        /// An Eltron 199 Thermal Label-4x6.
        /// </summary>
        [FSMSEnumValue("199")]
        Eltron199 = 0,

        /// <summary>
        /// An Eltron 299 Thermal Label-4x8.
        /// </summary>
        [FSMSEnumValue("299")]
        Eltron299,

        /// <summary>
        /// an Eltron 399 Thermal label-4x9.
        /// </summary>
        [FSMSEnumValue("399")]
        Eltron399,

        /// <summary>
        /// An Eltron 499 Thermal label-4x12.
        /// </summary>
        [FSMSEnumValue("499")]
        Eltron499,

        /// <summary>
        /// Single File 4x6 label for Zebra.
        /// </summary>
        [FSMSEnumValue("188")]
        Zebra188,

        /// <summary>
        /// Single File 4x8 label for Zebra.
        /// </summary>
        [FSMSEnumValue("288")]
        Zebra288,

        /// <summary>
        /// Single File 4x9 label for Zebra.
        /// </summary>
        [FSMSEnumValue("388")]
        Zebra388,

        /// <summary>
        /// Single File 4x12 label for Zebra.
        /// </summary>
        [FSMSEnumValue("488")]
        Zebra488,

        /// <summary>
        /// Device Independent Bitmap label.
        /// </summary>
        [FSMSEnumValue("DIB")]
        DIB,

        /// <summary>
        /// Device Independent Bitmap label-4x6.
        /// </summary>
        [FSMSEnumValue("46D")]
        DIB4x6,

        /// <summary>
        /// Device Independent Bitmap label-4x8.
        /// </summary>
        [FSMSEnumValue("48D")]
        DIB4x8,

        /// <summary>
        /// Device Independent Bitmap -4x9.
        /// </summary>
        [FSMSEnumValue("49D")]
        DIB4x9,

        /// <summary>
        /// Portable Document Format label.
        /// </summary>
        [FSMSEnumValue("PDF")]
        PDF,

        /// <summary>
        /// Portable Document Format -4x6.
        /// </summary>
        [FSMSEnumValue("46P")]
        PDF4x6,

        /// <summary>
        /// Portable Document Format -4X8.
        /// </summary>
        [FSMSEnumValue("48P")]
        PDF4x8,

        /// <summary>
        /// Portable Document Format -4X9.
        /// </summary>
        [FSMSEnumValue("49P")]
        PDF4x9,

        /// <summary>
        /// Portable Network Graphics label.
        /// </summary>
        [FSMSEnumValue("PNG")]
        PNG,

        /// <summary>
        /// Portable Network Graphics label -4x6.
        /// </summary>
        [FSMSEnumValue("46L")]
        PNG4x6,

        /// <summary>
        /// Portable Network Graphics label -4x8.
        /// </summary>
        [FSMSEnumValue("48L")]
        PNG4x8,

        /// <summary>
        /// Portable Network Graphics label -4x9.
        /// </summary>
        [FSMSEnumValue("49L")]
        PNG4x9,

        /// <summary>
        /// Portable Network Graphics label -3.5x5.
        /// </summary>
        [FSMSEnumValue("4QL")]
        PNG3_5x5,

        /// <summary>
        /// Portable Document Format -3.5x5.
        /// </summary>
        [FSMSEnumValue("4QP")]
        PDF3_5x5,

        /// <summary>
        /// Device Independent Bitmap -3.5x5.
        /// </summary>
        [FSMSEnumValue("4QD")]
        DIB3_5x5,

        // Added for the web services labels (033), which print these 4x6.75 stocks.
        /// <summary>
        /// Device Independent Bitmap -4x6.75.
        /// </summary>
        DIB4x675,

        /// <summary>
        /// Portable Document Format -4x6.75.
        /// </summary>
        PDF4x675,

        /// <summary>
        /// Portable Network Graphics label -4x6.75.
        /// </summary>
        PNG4x675,

        // Added for the FIMS engine (029), which prints these stocks; Stealth labels carry no
        // reference tab.
        ZPLII4x6Stealth,
        ZPLII8x6Stealth,
        PDF4x6Stealth,
        PDF4x8Stealth,
        PDF75x45,
        PDF75x45Stealth,
        PDF4x8_75x75,
        PDF4x8_75x75Stealth,
        PNG4x6Stealth,
        PNG4x8Stealth
    }
}
