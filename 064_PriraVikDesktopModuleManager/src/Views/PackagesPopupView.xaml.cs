/*
 * WPF popup control that loads its XAML and binds its view model through DataContext.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.ModuleManager.Views
{
    public partial class PackagesPopupView : UserControl, IPackagesPopupView
    {
        public PackagesPopupView()
        {
            // Loads the XAML-defined element tree before the control is used.
            this.InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
