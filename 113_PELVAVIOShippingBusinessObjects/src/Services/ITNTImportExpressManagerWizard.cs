/*
 * Exposes one parameterless call that shows an import wizard.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public interface ITNTImportExpressManagerWizard
    {
        void ShowImportWizard();
    }
}
