/*
 * Code-behind for a popup that builds its content from XAML and keeps its view model in the data
 * context, which is where its bindings read values from.
 */
namespace PriraVik.Desktop.Client.Views
{
    using System.Windows;
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Interaction logic for PasswordLockControlPanelPopupView.xaml
    /// </summary>
    public partial class PasswordLockControlPanelPopupView : IPasswordLockControlPanelPopupView
    {
        public PasswordLockControlPanelPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // The cast throws if the data context is some other type, and a null data context
            // gives null.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
