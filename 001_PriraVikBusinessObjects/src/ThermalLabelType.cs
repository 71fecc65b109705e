namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// How thermal label data is produced or buffered. Settings store the member name.
    /// </summary>
    public enum ThermalLabelType
    {
        None = 0,
        NotUsed,
        SingleFile,
        MultipleFiles,
        MultipleFilesSingleFile,
        TwoDCustomLabel,
        Narrow,
        LabelText,
        ZPL,
        Thermal4inch
    }
}
