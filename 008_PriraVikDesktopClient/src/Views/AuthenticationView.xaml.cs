namespace PriraVik.Desktop.Client.Views
{
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Interaction logic for AuthenticationView.xaml
    /// </summary>
    public partial class AuthenticationView : IAuthenticationView
    {
        public AuthenticationView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        /// <summary>
        /// A password box cannot be bound: its secure password goes to the view model as typed.
        /// </summary>
        private void Password_PasswordChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            var vm = DataContext as PriraVik.Desktop.Client.ViewModels.AuthenticationViewModel;
            if (vm != null) vm.Password = password.SecurePassword.Copy();
        }

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
