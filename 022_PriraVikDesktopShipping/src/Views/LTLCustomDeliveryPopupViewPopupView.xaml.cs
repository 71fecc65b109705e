using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Shipping.Views
{
    /// <summary>
    /// The LTL custom delivery popup; its view model is the data context.
    /// </summary>
    public partial class LTLCustomDeliveryPopupViewPopupView : UserControl, ILTLCustomDeliveryPopupViewPopupView
    {
        public LTLCustomDeliveryPopupViewPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return DataContext as IViewModel; }
            set { DataContext = value; }
        }
    }
}
