/*
 * Repository selection popup contract: IView plus an integer DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.RepositoryBuilder.Views
{
    public interface ISelectRepositoryPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
