/*
 * View model contract whose only addition is SetPackage taking a GUIPackage.
 */
using PriraVik.Client.Infrastructure;
using PELVAVIO.Shipping.GUI.Models;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    public interface ICommoditiesViewModel : IViewModel
    {
        void SetPackage(GUIPackage p);
    }
}
