/*
 * Exposes the module's display name as a compile-time constant.
 */
namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models
{
    public class ModuleName
    {
        public const string Name = "Link Screen Events";
    }
}
