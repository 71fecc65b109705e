using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Databases.Views
{
    /// <summary>
    /// Contract for the view that the module registers under this name.
    /// </summary>
    public interface ISenderView : IView
    {
    }
}
