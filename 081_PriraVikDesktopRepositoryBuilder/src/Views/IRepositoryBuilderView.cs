/*
 * Repository builder view contract: IView plus a settable DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.RepositoryBuilder.Views
{
    public interface IRepositoryBuilderView : IView
    {
        int DisplayIndex { get; set; }
    }
}
