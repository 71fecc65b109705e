using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Databases.Views;

namespace PriraVik.Desktop.Databases.ViewModels
{
    /// <summary>
    /// The "Account/Sender Maintenance" setup screen and the new-install "add account" popup: the
    /// sender form of EditSenderPopupViewModel on a new account. CloseOnAdd closes it after the
    /// first successful add; NewInstall marks the wizard's call.
    /// </summary>
    public class AccountPopupViewModel : EditSenderPopupViewModel, IAccountPopupViewModel
    {
        public AccountPopupViewModel(IAccountPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, eventaggregator, container, logger, "Account/Sender Maintenance", "AccountPopup")
        {
            ShippingVisible = true;
            SetSender(null, null, true);
        }

        private bool _CloseOnAdd;
        public bool CloseOnAdd
        {
            get { return _CloseOnAdd; }
            set { _CloseOnAdd = value; OnPropertyChanged("CloseOnAdd"); }
        }

        private bool _NewInstall;
        public bool NewInstall
        {
            get { return _NewInstall; }
            set { _NewInstall = value; OnPropertyChanged("NewInstall"); }
        }

        private bool _ShippingVisible;
        public bool ShippingVisible
        {
            get { return _ShippingVisible; }
            set { _ShippingVisible = value; OnPropertyChanged("ShippingVisible"); }
        }

        /// <summary>Stays open for the next account unless CloseOnAdd.</summary>
        protected override void Saved()
        {
            if (CloseOnAdd) WindowState = PopupWindowState.Closed;
            else SetSender(null, null, true);
        }
    }
}
