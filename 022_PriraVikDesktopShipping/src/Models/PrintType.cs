namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// How the labels of a multi-piece shipment print: all at once when the shipment is complete,
    /// or one by one as each package is added.
    /// </summary>
    public enum PrintType
    {
        SingleShot,
        PrintAsYouGo
    }
}
