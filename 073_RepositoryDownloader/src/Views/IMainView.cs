/*
 * Main view contract: IView plus a settable integer DisplayIndex.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace RepositoryDownloader.Views
{
    public interface IMainView : IView
    {
        int DisplayIndex { get; set; }
    }
}
