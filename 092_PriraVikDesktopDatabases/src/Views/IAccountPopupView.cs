/*
 * Contract for the account popup view: IView plus a read-write integer DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Databases.Views
{
    public interface IAccountPopupView: IView
    {
        int DisplayIndex { get; set; }
    }
}
