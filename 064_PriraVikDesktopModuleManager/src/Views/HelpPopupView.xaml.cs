/*
 * WPF control code-behind: InitializeComponent builds the XAML content, and the view model lives
 * in DataContext.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ModuleManager.Views
{
    public partial class HelpPopupView : UserControl, IHelpPopupView
    {
        public HelpPopupView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Only stored here; it stays 0 until a caller sets it.
        /// </summary>
        public int DisplayIndex { get; set; }
        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
