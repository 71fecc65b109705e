/*
 * Code-behind for a popup control that keeps a display index and stores its view model as the WPF
 * DataContext, so XAML bindings see it.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Client.Views
{
    /// <summary>
    /// Interaction logic for VerifyAndInsertModuleProductCodePopupView.xaml
    /// </summary>
    public partial class VerifyAndInsertModuleProductCodePopupView : UserControl, IVerifyAndInsertModuleProductCodePopupView
    {
        public VerifyAndInsertModuleProductCodePopupView()
        {
            InitializeComponent();
        }
        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // Cast throws InvalidCastException when DataContext is not an IViewModel.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
