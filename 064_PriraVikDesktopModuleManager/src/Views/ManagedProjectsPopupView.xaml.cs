/*
 * WPF popup control that loads its XAML and exposes its DataContext as a view model.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.ModuleManager.Views
{
    public partial class ManagedProjectsPopupView : UserControl, IManagedProjectsPopupView
    {
        public ManagedProjectsPopupView()
        {
            this.InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // Throws InvalidCastException if the DataContext holds anything other than an
            // IViewModel.
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
