namespace PELVAVIO.Shipping.ShipmentValidation.Services
{
    /// <summary>
    /// Where a shipment goes, as ShipmentValidation works it out from the sender's and receiver's
    /// countries (both in the EU, same country outside the EU, or international) and reads it for
    /// the customs and goods description rules.
    /// </summary>
    public enum ShipmentType
    {
        International,
        EUtoEU,
        Domestic_NonEU
    }
}
