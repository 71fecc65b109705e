/*
 * View model contract adding a read-write DryIce property to IViewModel.
 */
using PriraVik.Client.Infrastructure;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    public interface IDryIcePopupViewModel : IViewModel
    {
        DryIce DryIce { get; set; }
    }
}
