/*
 * WPF code-behind for a user control that fulfils IBrokerView by loading its XAML and exposing
 * DataContext as an IViewModel for the XAML bindings.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.IntegratedShipping.Views;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Shipping.Views
{
    /// <summary>
    /// Interaction logic for BrokerView.xaml
    /// </summary>
    public partial class BrokerView : UserControl, IBrokerView
    {
        public BrokerView()
        {
            InitializeComponent();
        }
        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // A hard cast: a null DataContext returns null, but any other object that is not an
            // IViewModel throws InvalidCastException.
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }

        private void C1187_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
    }
}
