namespace PriraVik.Scale.BusinessObjects.Enums
{
    /// <summary>
    /// How a scale is attached: a serial port or USB.
    /// </summary>
    public enum DeviceType
    {
        Serial,
        USB
    }
}
