/*
 * View contract for the articles view, exposing an integer DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.Database.GUI.Views
{
    public interface ITNTArticlesView: IView
    {
        int DisplayIndex { get; set; }
    }
}
