/*
 * Implements IApplicationMenuRegistry with four RegisterMenuItem overloads whose bodies are empty,
 * so registering a menu item has no effect and nothing is stored. The overloads differ only in
 * taking a view Type or an ICommand, and in an optional PriraVikLoginRequired flag.
 */
using System;
using PriraVik.Client.Infrastructure;
using System.Windows.Media.Imaging;
using System.Windows.Input;

namespace PriraVik.BusinessObjects.ServiceJobs.Services
{
    public class MenuRegistry : IApplicationMenuRegistry
    {
      
        public void RegisterMenuItem(string menuItemName, string description, Type viewType, string SecurityKey, MenuType menuType = MenuType.HeaderComplex, BitmapFrame toolbarImage = null)
        {
        }

        public void RegisterMenuItem(string menuItemName, string description, Type viewType, string SecurityKey, MenuType menuType = MenuType.HeaderComplex, BitmapFrame toolbarImage = null, bool PriraVikLoginRequired = false)
        {
      
        }

        /// <summary>
        /// Command-based registrations are dropped in the same way as view-type ones.
        /// </summary>
        public void RegisterMenuItem(string menuItemName, string description, ICommand command, string SecurityKey, MenuType menuType = MenuType.HeaderComplex, BitmapFrame toolbarImage = null)
        {
      
        }

        public void RegisterMenuItem(string menuItemName, string description, ICommand command, string SecurityKey, MenuType menuType = MenuType.HeaderComplex, BitmapFrame toolbarImage = null, bool PriraVikLoginRequired = false)
        {
      
        }
    }
}
