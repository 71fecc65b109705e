/*
 * Popup view model contract carrying a settable GUID string and a database Name string.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Client.ViewModels
{
    public interface ICaptureDatabaseNamePopupViewModel : IViewModel
    {
        string GUID { get; set; }
        string Name { get; set; }
    }
}
