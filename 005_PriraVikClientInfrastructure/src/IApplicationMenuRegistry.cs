using System;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace PriraVik.Client.Infrastructure
{
    /// <summary>
    /// Modules register their menu items here: a command to run, or a view model type that the
    /// shell opens. The security key ties the item to the user's permissions.
    /// </summary>
    public interface IApplicationMenuRegistry
    {
        void RegisterMenuItem(string menuItemName, string description, ICommand command, string SecurityKey, MenuType menuType, BitmapFrame toolbarImage = null);
        void RegisterMenuItem(string menuItemName, string description, ICommand command, string SecurityKey, MenuType menuType, BitmapFrame toolbarImage, bool PriraVikLoginRequired);
        void RegisterMenuItem(string menuItemName, string description, Type viewType, string securityKey, MenuType menuType = MenuType.Configuration, BitmapFrame toolbarImage = null);
        void RegisterMenuItem(string menuItemName, string description, Type viewType, string securityKey, MenuType menuType, BitmapFrame toolbarImage, bool PriraVikLoginRequired);
    }
}
