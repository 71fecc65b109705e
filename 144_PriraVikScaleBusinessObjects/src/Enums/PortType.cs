namespace PriraVik.Scale.BusinessObjects.Enums
{
    /// <summary>
    /// Where a scale is attached. Device.PortName is the member's name, so the serial members spell
    /// the port names.
    /// </summary>
    public enum PortType
    {
        USB,
        COM1,
        COM2,
        COM3,
        COM4,
        COM5,
        COM6,
        COM7,
        COM8,
        COM9,
        COM10,
        COM11,
        COM12,
        COM13,
        COM14,
        COM15,
        COM16
    }
}
