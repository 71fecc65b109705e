namespace PriraVik.Client.Infrastructure
{
    /// <summary>
    /// A view shown in a shell region. ViewModel is the view's data context; DisplayIndex is the
    /// order the shell gives the open popup views.
    /// </summary>
    public interface IView
    {
        IViewModel ViewModel { get; set; }
        int DisplayIndex { get; set; }
    }
}
