namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Supported confirmation methods.
    /// </summary>
    public enum ConfirmationMethod
    {
        Shipment,
        Package,
        None
    }
}
