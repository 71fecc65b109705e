/*
 * View contract for the product index database popup, adding DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Beacon.GUI.Views
{
    public interface IProductIndexDatabasePopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
