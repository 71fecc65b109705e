/*
 * Holds a Proceed flag, which starts true, and the object passed between a pickup hook and the
 * wizard, which starts empty.
 */
namespace PriraVik.Desktop.Integration.Wizard.PickupsInteraction
{
    public class IntegrationWizardBeforeObjectService : IIntegrationWizardBeforeObjectService
    {
        public bool Proceed { get; set; }
        public object ReceivedObject { get; set; }

        public IntegrationWizardBeforeObjectService()
        {
            Proceed = true;
            ReceivedObject = null;
        }
    }
}
