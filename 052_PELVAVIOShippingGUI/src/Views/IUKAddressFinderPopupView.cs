/*
 * View contract whose only member beyond IView is DisplayIndex.
 */
using PriraVik.Client.Infrastructure;
using PELVAVIO.Shipping.GUI.ViewModels;

namespace PELVAVIO.Shipping.GUI.Views
{
    public interface IUKAddressFinderPopupView : IView
    {
         int DisplayIndex { get; set; }
    }
}
