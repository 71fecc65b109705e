/*
 * View contract for the employee selection popup, adding DisplayIndex to IView.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Beacon.GUI.Views
{
    public interface IEmployeeSelectionScreenPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
