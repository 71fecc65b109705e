using Unity;

namespace PriraVik.Client.Infrastructure
{
    /// <summary>
    /// A view model the shell opens: the shell adds its View to a region and hands it the
    /// container.
    /// </summary>
    public interface IViewModel
    {
        IView View { get; }
        string Caption { get; }
        IUnityContainer Container { get; set; }
        bool IsSelected { get; set; }
    }
}
