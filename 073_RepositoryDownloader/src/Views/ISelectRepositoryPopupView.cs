/*
 * Repository selection popup view contract: IView plus a settable DisplayIndex.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace RepositoryDownloader.Views
{
    public interface ISelectRepositoryPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
