/*
 * View contract for the chargeable code database popup, adding DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Beacon.GUI.Views
{
    public interface ICharagableCodeDatabasePopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
