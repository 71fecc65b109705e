using PriraVik.BusinessObjects.Shipping.Events;

namespace PriraVik.Shipping.Data.SQLProvider
{
    /// <summary>
    /// The write-back queue: writes shipments, returns, LTL shipments and deletions, published as
    /// events, to the local shipping database.
    /// </summary>
    public interface IHandleShipmentWriteback
    {
        void ShipmentWriteback(AfterShipmentEventPayload writebackData);
        void ReturnWriteback(AfterShipmentEventPayload writebackData);
        void LTLShipmentWriteback(AfterShipmentEventPayload writebackData);
        void ShipmentDelete(DeletetShipmentArgs args);
    }
}
