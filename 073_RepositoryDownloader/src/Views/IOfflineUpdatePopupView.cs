/*
 * Offline update popup view contract: IView plus a settable DisplayIndex.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace RepositoryDownloader.Views
{
    public interface IOfflineUpdatePopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
