/*
 * Authentication view model contract that adds a call to focus the user item.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Client.ViewModels
{
    public interface IAuthenticationViewModel : IViewModel
    {
        void FocusUserItem();
    }
}
