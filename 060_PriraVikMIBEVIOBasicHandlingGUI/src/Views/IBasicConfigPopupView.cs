/*
 * View contract that extends IView with one readable and settable integer, DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.MIBEVIO.BasicHandling.GUI.Views
{
    public interface IBasicConfigPopupView : IView
    {
        int DisplayIndex { get; set; }

    }
}
