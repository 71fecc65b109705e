using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Provider.Oracle.Views
{
    /// <summary>
    /// Interaction logic for ConnectionSettingsPopupView.xaml
    /// </summary>
    public partial class ConnectionSettingsPopupView : UserControl, IConnectionSettingsPopupView
    {
        public ConnectionSettingsPopupView()
        {
            InitializeComponent();
        }
        public int DisplayIndex { get; set; }
        #region IView Members
        /// <summary>
        /// The view model is the DataContext, so every XAML binding resolves against whatever is
        /// assigned here.
        /// </summary>
        public IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
        #endregion

        /// <summary>
        /// Wired from the SID box's TextChanged in the XAML, so removing it means removing that
        /// attribute too.
        /// </summary>
        private void SIDName_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// PasswordBox.Password can't be bound, so each change is handed to the connection that
        /// Test, Get Owners and Save read.
        /// </summary>
        private void Password_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var vm = this.DataContext as ViewModels.ConnectionSettingsPopupViewModel;
            if (vm != null && vm.Connection != null)
            {
                vm.Connection.Password = Password.Password;
            }
        }
    }
}
