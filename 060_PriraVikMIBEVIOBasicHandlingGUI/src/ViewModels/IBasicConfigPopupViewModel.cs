/*
 * View-model contract that adds a single call, ShowBasicView, to IViewModel.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.MIBEVIO.BasicHandling.GUI.ViewModels
{
    public interface IBasicConfigPopupViewModel : IViewModel
    {
        void ShowBasicView();
    }
}
