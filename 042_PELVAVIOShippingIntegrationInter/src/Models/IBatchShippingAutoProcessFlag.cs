/*
 * Declares one read/write flag saying whether shipments are being processed.
 */
namespace PELVAVIO.Shipping.IntegrationInteraction.Models
{
    public interface IBatchShippingAutoProcessFlag
    {
        bool ProcessingShipments { get; set; }        
    }
}
