namespace PELVAVIO.Shipping.GUI.Models
{
    /// <summary>
    /// The shipping screen's shipment, as the module registers it (Shipment) for callers that
    /// resolve it from the container.
    /// </summary>
    public interface IShipmentObject
    {
    }
}
