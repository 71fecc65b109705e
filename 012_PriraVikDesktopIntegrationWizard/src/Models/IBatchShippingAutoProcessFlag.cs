/*
 * Exposes one read-write boolean, ProcessingShipments, to whatever resolves this interface.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models
{
    public interface IBatchShippingAutoProcessFlag
    {
        bool ProcessingShipments { get; set; }

    }
}
