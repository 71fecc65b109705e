/*
 * WPF code-behind for a user control that fulfils IDeleteShipmentPopupView: it loads its XAML and
 * exposes DataContext as the view model.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.IntegratedShipping.Views;

namespace PriraVik.Desktop.Shipping.Views
{
    /// <summary>
    /// Interaction logic for DeleteShipmentPopupView.xaml
    /// </summary>
    public partial class DeleteShipmentPopupView : UserControl, IDeleteShipmentPopupView
    {
        public DeleteShipmentPopupView()
        {
            InitializeComponent();
        }
        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // Reads back whatever was assigned, cast to IViewModel; a DataContext of any other
            // type makes this getter throw.
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
