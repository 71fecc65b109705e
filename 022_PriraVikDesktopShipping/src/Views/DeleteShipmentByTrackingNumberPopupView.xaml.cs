/*
 * WPF code-behind for a user control that fulfils IDeleteShipmentByTrackingNumberPopupView,
 * holding its view model in DataContext so the XAML bindings read from it.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.IntegratedShipping.Views;

namespace PriraVik.Desktop.Shipping.Views
{
    /// <summary>
    /// Interaction logic for DeleteShipmentByTrackingNumberPopupView.xaml
    /// </summary>
    public partial class DeleteShipmentByTrackingNumberPopupView : UserControl, IDeleteShipmentByTrackingNumberPopupView
    {
        public DeleteShipmentByTrackingNumberPopupView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// A plain auto-property with no side effects; nothing in this class reads it.
        /// </summary>
        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
