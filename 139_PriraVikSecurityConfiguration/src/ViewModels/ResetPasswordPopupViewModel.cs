// The password reset popup that the Security screen's ChangePasswordCommand opens for the user
// being edited.
using System;
using System.Security;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Security.Configuration.Views;
using Unity;

namespace PriraVik.Security.Configuration.ViewModels
{
    /// <summary>
    /// Sets a new password for UserName through the security provider.
    /// </summary>
    public class ResetPasswordPopupViewModel : PopupViewModelBase, IResetPasswordPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private ISecurityProvider _securityProvider;
        private string _UserName;

        public ResetPasswordPopupViewModel(IResetPasswordPopupView view, IEventAggregator eventaggregator, IUnityContainer container,
            ILogger logger, IUserSecurityPermissions securityRegistry, ISecurityProvider securityProvider)
            : base(view, container, "Reset Password", "Security Configuration", "ResetUserPassword", PopupWindowState.ClosedToRight)
        {
            _EventAggregator = eventaggregator;
            _securityProvider = securityProvider;
        }

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; OnPropertyChanged("UserName"); }
        }

        private RelayCommand _ResetPasswordCommand;
        /// <summary>
        /// The parameter is the PasswordBox holding the new password; it is cleared afterwards.
        /// </summary>
        public System.Windows.Input.ICommand ResetPasswordCommand
        {
            get
            {
                if (_ResetPasswordCommand == null)
                {
                    _ResetPasswordCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            if (param is PasswordBox)
                            {
                                SecureString pw = ((PasswordBox)param).SecurePassword.Copy();
                                _securityProvider.User_Update(UserName, pw);
                                ((PasswordBox)param).Clear();
                                this.WindowState = PopupWindowState.ClosedToRight;
                            }
                        }
                        catch (Exception ex)
                        {
                            Message msg = new Message() { MessageContents = ex.Message.ToString(), Title = "Error Resetting Password" };
                            _EventAggregator.GetEvent<Client.Infrastructure.Events.DisplayMessageEvent>().Publish(msg);
                        }
                    }, (param) => true);
                }
                return _ResetPasswordCommand;
            }
        }

        private RelayCommand _CancelCommand;
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand((param) =>
                    {
                        if (param is PasswordBox)
                        {
                            ((PasswordBox)param).Clear();
                        }
                        this.WindowState = PopupWindowState.ClosedToRight;
                    }, (param) => true);
                }
                return _CancelCommand;
            }
        }
    }
}
