/*
 * Code-behind for the shell and module update popup: ViewModel is a thin wrapper over DataContext,
 * so setting it gives the XAML bindings their source, and DisplayIndex is a plain stored value.
 */
using System.Windows.Controls;
using RepositoryDownloader.ViewModels;
using PriraVik.Client.Infrastructure;

namespace RepositoryDownloader.Views
{
    /// <summary>
    /// Interaction logic for ShellModuleUpdatePopupView.xaml
    /// </summary>
    public partial class ShellModuleUpdatePopupView : UserControl, IShellModuleUpdatePopupView
    {
        public ShellModuleUpdatePopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
