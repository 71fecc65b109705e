/*
 * Shell and module update popup contract: IView plus a settable DisplayIndex.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace RepositoryDownloader.Views
{
    public interface IShellModuleUpdatePopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
