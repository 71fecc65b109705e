using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Databases.ViewModels
{
    /// <summary>
    /// Contract for the AddressBook view model, as the module registers and resolves it.
    /// </summary>
    public interface IAddressBookViewModel : IViewModel
    {
    }
}
