/*
 * WPF popup control that keeps its view model in DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
namespace PriraVik.Desktop.ModuleManager.Views
{
    /// <summary>
    /// Interaction logic for ShellModuleUpdatePopupView.xaml
    /// </summary>
    public partial class ShellModuleUpdatePopupView : UserControl, IShellModuleUpdatePopupView
    {
        public ShellModuleUpdatePopupView()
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
            get { return (IViewModel)this.DataContext; }
            // Setting DataContext also makes the view model the binding source for child elements
            // that don't set their own.
            set { this.DataContext = value; }
        }
    }
}
