/*
 * A hook run before a label file prints; through ref it can rewrite fileSpec and proceed.
 */
namespace PriraVik.BusinessObjects.Shipping
{
    public interface IShippingIntegrationBeforeLabelFilePrint
    {
        void BeforeLabelFilePrint(Shipment shipment, ShipmentReply reply, ref string fileSpec, ref bool proceed);
    }
}
