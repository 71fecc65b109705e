/*
 * Contract for a service that turns a barcode decode request into a reply.
 */
namespace PriraVik.Beacon.BusinessObjects
{
    public interface IDecodeBarcodeRequest
    {
        DecodedBarcodeReply Decode(DecodeBarcodeRequest req);
    }
}
