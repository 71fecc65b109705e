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
        ShipmentConfirmed
    }
}
