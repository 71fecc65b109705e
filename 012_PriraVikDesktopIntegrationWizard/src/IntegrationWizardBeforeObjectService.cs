/*
 * A settable holder for a proceed decision and an object that was received.
 */
using PriraVik.Business.Shipping.Abstractions;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction
{
    public class IntegrationWizardBeforeObjectService : IIntegrationWizardBeforeObjectService
    {
        public bool Proceed { get; set; }
        public object ReceivedObject { get; set; }

        public IntegrationWizardBeforeObjectService()
        {
            // Proceed stays true unless a caller sets it to false, and there is no object yet.
            Proceed = true;
            ReceivedObject = null;
        }
    }
}
