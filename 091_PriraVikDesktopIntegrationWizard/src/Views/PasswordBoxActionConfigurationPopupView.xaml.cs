/*
 * Code-behind for a popup view that exposes DataContext as its ViewModel and stores DisplayIndex.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views
{
    public partial class PasswordBoxActionConfigurationPopupView : IView, IPasswordBoxActionConfigurationPopupView
    {
        public int DisplayIndex { get; set; }
        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
        public PasswordBoxActionConfigurationPopupView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Empties the passwordBox declared in the XAML when the button wired to this handler is
        /// clicked.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            passwordBox.Clear();
        }

    }

}
