/*
 * Contract for the account popup view model: IViewModel plus a read-write ShippingVisible flag.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Databases.ViewModels
{
    public interface IAccountPopupViewModel: IViewModel
    {
        bool ShippingVisible { get; set; }
    }
}
