/*
 * View model contract adding a read-write Category property of type LithiumBatteryCategories to
 * IViewModel.
 */
using PriraVik.Client.Infrastructure;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    public interface ILithiumBatteryPopupViewModel : IViewModel
    {
        LithiumBatteryCategories Category { get; set; }
    }
}
