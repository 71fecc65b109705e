/*
 * Defines two outcomes, Cancel and Import; as the first member, Cancel is the default value zero.
 */
namespace PriraVik.Desktop.ImportWizard.GUI.Services
{
    public enum Status
    {
        Cancel, Import
    }
}
