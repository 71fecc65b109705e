/*
 * View model contract with a nullable TemplateID, so callers must handle null.
 */
using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    public interface IPopupMainViewModel : IViewModel
    {
        int? TemplateID { get; set; }
    }
}
