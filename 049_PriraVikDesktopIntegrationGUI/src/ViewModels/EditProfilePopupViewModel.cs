/*
 * Popup shell for editing a link profile that only keeps its injected services and the
 * IntegrationID of the profile being edited. It starts closed because the base constructor is
 * passed PopupWindowState.Closed.
 */
namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Desktop.Integration.GUI.Events;
    using PriraVik.Desktop.Integration.GUI.Views;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using System;
    public class EditProfilePopupViewModel : PopupViewModelBase, IEditProfilePopupViewModel, IDisposable
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private int _IntegrationID;


        public EditProfilePopupViewModel(
             IEditProfilePopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry): base(view, container, "Edit Link Profile", "Link User Interface", "EditLinkProfile", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        /// <summary>
        /// Raises a change notification so that a bound view updates when a caller sets the profile
        /// to edit.
        /// </summary>
        public int IntegrationID { get { return _IntegrationID; } set { _IntegrationID = value; OnPropertyChanged("IntegrationID"); } }
        public void Dispose()
        {
        }
    }
}
