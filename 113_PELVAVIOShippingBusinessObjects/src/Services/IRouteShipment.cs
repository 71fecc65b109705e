/*
 * UpdateRouting takes the shipment by ref, so it may replace the caller's reference.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public interface IRouteShipment
    {
        void UpdateRouting(ref Shipment myPELVAVIOShipment);
    }
}
