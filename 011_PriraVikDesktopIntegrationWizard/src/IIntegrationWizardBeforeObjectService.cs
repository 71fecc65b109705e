/*
 * Contract with a read-write Proceed flag and a read-write received object.
 */
namespace PriraVik.Desktop.Integration.Wizard.PickupsInteraction
{

    public interface IIntegrationWizardBeforeObjectService
    {
        bool Proceed { get; set; }
        object ReceivedObject { get; set; }
    }
}
