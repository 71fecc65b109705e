using System;
using System.Windows.Media.Imaging;

namespace PriraVik.Client.Infrastructure
{
    /// <summary>
    /// The menu registration in the named form some modules call (name, commandParameter,
    /// viewModelType, securityKey, menuType, icon): registers the view model type as the menu
    /// item's view, the command parameter as its description.
    /// </summary>
    public static class ApplicationMenuRegistryExtensions
    {
        public static void RegisterMenuItem(this IApplicationMenuRegistry menus, string name, string commandParameter, Type viewModelType, string securityKey, MenuType menuType, BitmapFrame icon)
        {
            menus.RegisterMenuItem(name, commandParameter, viewModelType, securityKey, menuType, icon);
        }
    }
}
