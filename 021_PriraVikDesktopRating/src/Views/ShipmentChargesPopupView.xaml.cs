/*
 * WPF popup control code-behind: the constructor loads the XAML layout, and ViewModel wraps
 * DataContext, the object the layout's bindings read.
 */
using System.Windows.Controls;
using PriraVik.Desktop.UIObjects.Rating;
using PriraVik.Desktop.UIObjects.Rating.Constants;

namespace PriraVik.Desktop.Rating.Views
{
    /// <summary>
    /// Interaction logic for ShipmentChargesPopupView.xaml
    /// </summary>
    public partial class ShipmentChargesPopupView : UserControl, IShipmentChargesPopupView
    {
        public ShipmentChargesPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            get
            {
                // A plain cast rather than 'as', so a DataContext of another type raises
                // InvalidCastException instead of returning null.
                return (PriraVik.Client.Infrastructure.IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }
    }
}
