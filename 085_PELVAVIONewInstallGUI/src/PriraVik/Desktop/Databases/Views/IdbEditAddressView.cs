using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Databases.Views
{
    /// <summary>
    /// Contract for the address book entry popup's view, with a display index.
    /// </summary>
    public interface IdbEditAddressView : IView
    {
        int DisplayIndex { get; set; }
    }
}
