/*
 * Defines two kinds, Batch and Integration; as the first member, Batch is the default value zero.
 */
namespace PriraVik.Desktop.ImportWizard.GUI.ViewModels
{
    public enum IntegrationTypes
    {
        Batch, Integration
    }
}
