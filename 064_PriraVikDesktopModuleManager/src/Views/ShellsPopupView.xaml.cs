/*
 * WPF popup control that loads its XAML and keeps its view model in DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ModuleManager.Views
{
    /// <summary>
    /// Interaction logic for ShellsPopupView.xaml
    /// </summary>
    public partial class ShellsPopupView : UserControl, IShellsPopupView
    {
        public ShellsPopupView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Auto-property; it defaults to 0 until a caller assigns it.
        /// </summary>
        public int DisplayIndex
        {
            get;
            set;
        }

        public IViewModel ViewModel
        {
            // The cast fails with InvalidCastException for a DataContext that is not an
            // IViewModel.
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
