namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Delete type values.<para/>Specifies unconfirmed or confirmed pieces.<para/>Specifies unconfirmed or confirmed shipments.
    /// </summary>
    public enum DeleteType
    {
        PieceUnconfirmed,
        PieceConfirmed,
        ShipmentUnconfirmed,
        ShipmentConfirmed,
        // Names that the shipping SQL provider (027) uses; no member of this enum stands for them yet.
        IoRShip = 4,
        OpenShipOnRemovedShip = 5,
        OpenShipment = 6,
        TrackingNumber = 7,
    }
}
