/*
 * Backs a rate disclaimer popup that is handed to the base class in the Minimized state. Its close
 * command does not tear the popup down: it only sets the window state back to Minimized.
 */
using System.Windows.Input;
using PriraVik.Desktop.Rating.Views;
using PriraVik.Client.Infrastructure;

using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Desktop.Rating.ViewModels
{
    public class RateDisclaimerPopupViewModel : PopupViewModelBase, IRateDisclaimerPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        private RelayCommand _CloseCommand;
        /// <summary>
        /// The base receives the view, the container, two "Rates" strings, the "RateDisclaimer" key
        /// and the initial Minimized state.
        /// </summary>
        public RateDisclaimerPopupViewModel(IRateDisclaimerPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "Rates", "Rates", "RateDisclaimer", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public ICommand CloseCommand
        {
            get
            {
                // The command is built once, on the first get, and cached, so every binding shares
                // one instance.
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(
                        (obj) =>
                        {
                            this.WindowState = PopupWindowState.Minimized;
                        },
                        (obj) =>
                        {
                            // The can-execute callback always returns true, so the close command
                            // is never disabled.
                            bool isCommandEnabled = true;
                            return isCommandEnabled;
                        });
                }
                return _CloseCommand;
            }
        }
    }
}
