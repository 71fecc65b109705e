/*
 * WPF popup control whose view model is stored in, and read back from, its DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ModuleManager.Views
{
    /// <summary>
    /// Interaction logic for ModuleManagerPopupView.xaml
    /// </summary>
    public partial class ModuleManagerPopupView : UserControl, IModuleManagerPopupView
    {
        public ModuleManagerPopupView()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Plain auto-property; it starts at 0 and this class never changes it itself.
        /// </summary>
        public int DisplayIndex
        {
            get;
            set;
        }

        public IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
