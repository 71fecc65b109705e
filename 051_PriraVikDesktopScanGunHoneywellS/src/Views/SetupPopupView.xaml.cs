/*
 * Code-behind for the scan gun setup popup: it builds the XAML content and implements
 * ISetupPopupView, whose DisplayIndex is a plain stored number. ViewModel is a typed view onto
 * DataContext, so assigning a view model also makes it the binding source for the XAML.
 */
using System.Windows;
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;
using PriraVik.Desktop.ScanGun.Honeywell.SF61.Services;
using Unity;
using PriraVik.Desktop.ScanGun.Honeywell.SF61.ViewModels;


namespace PriraVik.Desktop.ScanGun.Honeywell.SF61.Views
{
    public interface ISetupPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
    /// <summary>
    /// Interaction logic for SetupPopupView.xaml
    /// </summary>
    public partial class SetupPopupView : UserControl, ISetupPopupView
    {
        public SetupPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = (IViewModel)value; }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }

    }
}
