namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// Label printer or label file formats. Settings store the member name.
    /// </summary>
    public enum LabelPrinterTypes
    {
        Default = 0,
        ThermalLabelUNC,
        ThermalLabelPrinterZebraPP,
        ThermalLabelPrinterZebraP,
        ThermalLabelPrinterEltron,
        ThermalLabelPrinterStarLC,
        ThermalOutboundSmartPostLabel,
        THERMAL_TRACKING,
        DirectThermal4x8,
        LaserPrinter,
        TonerPrinter,
        HPPCL5c,
        PriraVikThermal,
        PriraVikThermalBitmap,
        ADO,
        PELVAVIO_Stream,
        PELVAVIO_Zebra,
        PELVAVIO_Thermal,
        PELVAVIO_Toner,
        Zebra,
        Zebra190,
        Zebra290,
        Zebra390,
        Zebra490,
        Eltron199,
        Eltron299,
        Eltron399,
        Eltron499,
        DIB,
        DIB4x6,
        DIB4x8,
        DIB4x9,
        DIB3_5x5,
        PDF,
        PDF4x6,
        PDF4x8,
        PDF4x9,
        PDF3_5x5,
        PNG,
        PNG4x6,
        PNG4x8,
        PNG4x9,
        PNG3_5x5
    }
}
