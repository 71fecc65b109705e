/*
 * Contract for ICICPasswordOrOverrideCodePopupView: IView plus a read-write integer DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Databases.Views
{
    public interface ICICPasswordOrOverrideCodePopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
