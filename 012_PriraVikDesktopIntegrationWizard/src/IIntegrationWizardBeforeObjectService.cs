/*
 * Holds the pending before-event object and whether that event should proceed.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction
{
    public interface IIntegrationWizardBeforeObjectService
    {
        bool Proceed { get; set; }
        object ReceivedObject { get; set; }

    }
}
