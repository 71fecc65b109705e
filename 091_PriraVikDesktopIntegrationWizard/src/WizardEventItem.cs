/*
 * Declares an internal class that has no members.
 */
namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent
{
    class WizardEventItem
    {
    }
}
