/*
 * View model contract adding a settable COD object to IViewModel.
 */
using PriraVik.Client.Infrastructure;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    public interface ICODPopupViewModel : IViewModel
    {
        COD COD { get; set; }
    }
}
