/*
 * Code-behind for the shipping history view: ViewModel reads and writes the DataContext,
 * DisplayIndex is a plain settable value, and there is no other logic.
 */
using System.Windows.Controls;
using System.Windows;

namespace PELVAVIO.Shipping.GUI.Views
{
    public partial class ShippingHistoryView : UserControl, IShippingHistoryView
    {
        #region Constructors

        public ShippingHistoryView()
        {
            InitializeComponent();
        }

		#endregion

        public int DisplayIndex { get; set; }
        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            get { return (PriraVik.Client.Infrastructure.IViewModel) DataContext; }
            set { DataContext = value; }
        }
	}
}
