/*
 * Code-behind for the EDI drop configuration popup: it loads its XAML and exposes DataContext as
 * the ViewModel. The button click and grid selection handlers have empty bodies, so those XAML
 * events cause no action in this class.
 */
using System.Windows.Controls;
using System.Windows;
using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.GUI.Views
{
    /// <summary>
    /// Interaction logic for EDIDropConfigurationPopupView.xaml
    /// </summary>
    public partial class EDIDropConfigurationPopupView : UserControl, IEDIDropConfigurationPopupView
    {
        public int DisplayIndex
        { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }

        public EDIDropConfigurationPopupView()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            
        }

        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
