namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// Orientation of a thermal label. Settings store the member name.
    /// </summary>
    public enum ThermalLabelOrientation
    {
        None = 0,
        Zero,
        Rotate0,
        PortaitLeft_GroundEagle,
        InvertedPortrait,
        TopOfForm,
        BottomOfForm
    }
}
