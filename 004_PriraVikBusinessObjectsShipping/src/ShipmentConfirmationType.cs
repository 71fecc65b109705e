namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// How a confirmation names what it confirms: one package by its tracking number, or a whole
    /// open (door) shipment by its open shipment ID. ByTracking and ByOpenShipment are the same
    /// values under the names the shipping engine uses.
    /// </summary>
    public enum ShipmentConfirmationType
    {
        Package = 0,
        Door = 1,
        ByTracking = Package,
        ByOpenShipment = Door
    }
}
