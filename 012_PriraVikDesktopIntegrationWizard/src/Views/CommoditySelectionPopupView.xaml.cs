/*
 * Code-behind for a WPF commodity-selection popup user control; the view model it exposes is
 * simply its DataContext, so the XAML binds to it directly.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Views
{
    /// <summary>
    /// Interaction logic for CommoditySelectionPopupView.xaml
    /// </summary>
    public partial class CommoditySelectionPopupView : UserControl, ICommoditySelectionPopupView
    {
        public CommoditySelectionPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // This cast throws InvalidCastException when DataContext holds something other than an
            // IViewModel.
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
