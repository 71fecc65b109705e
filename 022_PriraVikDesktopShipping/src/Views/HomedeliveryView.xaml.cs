/*
 * Constructs the markup content and treats DataContext as the IViewModel, with DisplayIndex kept
 * as an ordinary auto-property.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Shipping.Views
{
	public partial class HomeDeliveryOptionsView : IHomeDeliveryView
	{
		public HomeDeliveryOptionsView()
		{
			InitializeComponent();
		}

		public int DisplayIndex { get; set; }

		public IViewModel ViewModel
		{
			get { return (IViewModel) DataContext; }
			set { DataContext = value; }
		}
	}
}
