/*
 * Loads its XAML and stores the view model as DataContext, so the XAML bindings resolve against
 * it.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ModuleManager.Views
{
    public partial class BlockedModuleUpdatePopupView : UserControl, IBlockedModuleUpdatePopupView
    {
        public BlockedModuleUpdatePopupView()
        {
            InitializeComponent();
        }
        public int DisplayIndex { get; set; }
        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            // Setting this overrides any DataContext inherited from the parent element.
            set { DataContext = value; }
        }
    }
}
