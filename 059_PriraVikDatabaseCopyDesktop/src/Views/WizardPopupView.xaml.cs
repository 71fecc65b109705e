/*
 * Code-behind for the copy wizard popup: loads the XAML and maps ViewModel onto DataContext, which
 * is how the wizard view model gets bound.
 */
namespace PriraVik.DatabaseCopy.Desktop.Views
{
    using System.Windows.Controls;
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Interaction logic for WizardPopupView.xaml
    /// </summary>
    public partial class WizardPopupView : UserControl, IWizardPopupView
    {
        public WizardPopupView()
        {
            this.InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // Null passes through, but a DataContext that is not an IViewModel makes this cast
            // throw InvalidCastException.
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }


        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
    }
}
