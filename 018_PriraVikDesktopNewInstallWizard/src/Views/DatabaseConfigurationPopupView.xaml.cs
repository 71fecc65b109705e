/*
 * Code-behind for another WPF user control with the same shape: it loads its XAML in the
 * constructor and keeps its view model as the DataContext.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
namespace PriraVik.Desktop.NewInstallWizard.Views
{
    /// <summary>
    /// Interaction logic for DatabaseConfigurationPopupView.xaml
    /// </summary>
    public partial class DatabaseConfigurationPopupView : UserControl, IDatabaseConfigurationPopupView
    {
        public DatabaseConfigurationPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return ((IViewModel)DataContext); }
            set
            {
                // Setting DataContext makes the XAML bindings resolve against this view model.
                DataContext = value;
            }
        }
    }
}
