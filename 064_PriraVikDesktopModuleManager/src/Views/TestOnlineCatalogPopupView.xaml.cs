/*
 * WPF popup control whose XAML is loaded in the constructor and whose view model lives in
 * DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ModuleManager.Views
{
    /// <summary>
    /// Interaction logic for TestOnlineCatalogPopupView.xaml
    /// </summary>
    public partial class TestOnlineCatalogPopupView : UserControl, ITestOnlineCatalogPopupView
    {
        public TestOnlineCatalogPopupView()
        {
            this.InitializeComponent();
        }

        public int DisplayIndex
        {
            get;
            set;
        }

        public IViewModel ViewModel
        {
            // Reads the possibly inherited DataContext; a null gives null, and any value that is
            // not an IViewModel throws InvalidCastException.
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
