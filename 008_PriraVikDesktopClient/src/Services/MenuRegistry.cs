using System.Windows.Input;
using System.Windows.Media.Imaging;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client.ViewModels;
using Unity;

namespace PriraVik.Desktop.Client.Services
{
    /// <summary>
    /// Builds menu item view models and places them in the shell menu collection that matches their
    /// menu type.
    /// </summary>
    public class MenuRegistry : IApplicationMenuRegistry
    {
        private IUnityContainer _container;
        private ShellViewModel _viewModel;
        public MenuRegistry(IUnityContainer container, ShellViewModel viewModel)
        {
            _container = container;
            _viewModel = viewModel;
        }
        void IApplicationMenuRegistry.RegisterMenuItem(string menuItemName, string description, ICommand command, string SecurityKey, MenuType menuType, BitmapFrame toolbarImage = null)
        {
            // Each call resolves a fresh item from the container and hands the same container to
            // it.
            MenuItemViewModel itemViewModel = _container.Resolve<MenuItemViewModel>();

            itemViewModel.Name = menuItemName;
            itemViewModel.ToolbarImage = toolbarImage;
            itemViewModel.Description = description;
            // Command-based items carry no view type, and they are never added to the registered
            // views.
            itemViewModel.ViewType = null;
            itemViewModel.MenuType = menuType;
            itemViewModel.OpenCommand = command;
            itemViewModel.SecurityKey = SecurityKey;
            itemViewModel.Container = _container;

            // A menu type outside these four cases gets a configured item that is added to no
            // collection, so it never appears.
            switch (itemViewModel.MenuType)
            {
                case MenuType.Configuration:
                    _viewModel.ConfigureMenuItems.Add(itemViewModel);
                    break;
                case MenuType.Databases:
                    _viewModel.DatabasesMenuItems.Add(itemViewModel);
                    break;
                case MenuType.Modules:
                    _viewModel.ModulesMenuItems.Add(itemViewModel);
                    break;
                case MenuType.Toolbar:
                    _viewModel.ToolbarMenuItems.Add(itemViewModel);
                    break;
            }
        }

        /// <summary>
        /// Same as the overload above, with the carrier sign-in flag added; a menu type left
        /// unspecified defaults to Configuration.
        /// </summary>
        void IApplicationMenuRegistry.RegisterMenuItem(string menuItemName, string description, ICommand command, string SecurityKey, MenuType menuType = MenuType.Configuration, BitmapFrame toolbarImage = null, bool PriraVikLoginRequired = false)
        {
            MenuItemViewModel itemViewModel = _container.Resolve<MenuItemViewModel>();

            itemViewModel.Name = menuItemName;
            itemViewModel.ToolbarImage = toolbarImage;
            itemViewModel.Description = description;
            itemViewModel.ViewType = null;
            itemViewModel.MenuType = menuType;
            itemViewModel.OpenCommand = command;
            itemViewModel.SecurityKey = SecurityKey;
            itemViewModel.CICLoginRequired = PriraVikLoginRequired;
            itemViewModel.Container = _container;

            switch (itemViewModel.MenuType)
            {
                case MenuType.Configuration:
                    _viewModel.ConfigureMenuItems.Add(itemViewModel);
                    break;
                case MenuType.Databases:
                    _viewModel.DatabasesMenuItems.Add(itemViewModel);
                    break;
                case MenuType.Modules:
                    _viewModel.ModulesMenuItems.Add(itemViewModel);
                    break;
                case MenuType.Toolbar:
                    _viewModel.ToolbarMenuItems.Add(itemViewModel);
                    break;
            }
        }

        /// <summary>
        /// View-based items also record the view type under the menu item name, which links the
        /// view to that name.
        /// </summary>
        public void RegisterMenuItem(string menuItemName, string description, System.Type viewType, string securityKey, MenuType menuType, BitmapFrame toolbarImage)
        {
            MenuItemViewModel itemViewModel = _container.Resolve<MenuItemViewModel>();

            itemViewModel.Name = menuItemName;
            itemViewModel.ToolbarImage = toolbarImage;
            itemViewModel.Description = description;
            itemViewModel.ViewType = viewType;
            itemViewModel.MenuType = menuType;
            itemViewModel.SecurityKey = securityKey;
            itemViewModel.Container = _container;

            switch (itemViewModel.MenuType)
            {
                case MenuType.Configuration:
                    _viewModel.ConfigureMenuItems.Add(itemViewModel);
                    break;
                case MenuType.Databases:
                    _viewModel.DatabasesMenuItems.Add(itemViewModel);
                    break;
                case MenuType.Modules:
                    _viewModel.ModulesMenuItems.Add(itemViewModel);
                    break;
                case MenuType.Toolbar:
                    _viewModel.ToolbarMenuItems.Add(itemViewModel);
                    break;
            }

            // Registered views are resolved on every call rather than kept in a field.
            IRegisteredViews _views = _container.Resolve<IRegisteredViews>();

            // Nothing here stops two menu items with the same name from adding two views under one
            // name.
            _views.Add(new RegisteredView()
            {
                ViewName = menuItemName,
                ViewType = viewType
            });
        }

        /// <summary>
        /// Same as the overload above, with the carrier sign-in flag set on the item.
        /// </summary>
        public void RegisterMenuItem(string menuItemName, string description, System.Type viewType, string securityKey, MenuType menuType, BitmapFrame toolbarImage, bool PriraVikLoginRequired = false)
        {
            MenuItemViewModel itemViewModel = _container.Resolve<MenuItemViewModel>();

            itemViewModel.Name = menuItemName;
            itemViewModel.ToolbarImage = toolbarImage;
            itemViewModel.Description = description;
            itemViewModel.ViewType = viewType;
            itemViewModel.MenuType = menuType;
            itemViewModel.SecurityKey = securityKey;
            itemViewModel.Container = _container;
            itemViewModel.CICLoginRequired = PriraVikLoginRequired;
            switch (itemViewModel.MenuType)
            {
                case MenuType.Configuration:
                    _viewModel.ConfigureMenuItems.Add(itemViewModel);
                    break;
                case MenuType.Databases:
                    _viewModel.DatabasesMenuItems.Add(itemViewModel);
                    break;
                case MenuType.Modules:
                    _viewModel.ModulesMenuItems.Add(itemViewModel);
                    break;
                case MenuType.Toolbar:
                    _viewModel.ToolbarMenuItems.Add(itemViewModel);
                    break;
            }

            IRegisteredViews _views = _container.Resolve<IRegisteredViews>();

            _views.Add(new RegisteredView()
            {
                ViewName = menuItemName,
                ViewType = viewType
            });
        }
    }
}
