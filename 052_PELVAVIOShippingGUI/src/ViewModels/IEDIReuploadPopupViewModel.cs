using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// The EDI re-upload popup's view model, as the module registers it.
    /// </summary>
    public interface IEDIReuploadPopupViewModel : IViewModel
    {
    }
}
