/*
 * Extends IView with a settable integer DisplayIndex for the main view.
 */
namespace PriraVik.Desktop.ReturnTechnology.Batch.Views
{
    using PriraVik.Client.Infrastructure;

    public interface IMainView : IView
    {
        int DisplayIndex { get; set; }
    }
}
