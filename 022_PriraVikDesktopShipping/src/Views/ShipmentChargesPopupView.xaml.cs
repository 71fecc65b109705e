/*
 * Serves as the WPF user control behind the shipment charges popup, exposing its DataContext as
 * the view model and an integer DisplayIndex with no behaviour attached.
 */
#define DEBUG_TRACE

using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Util;
using PriraVik.Client.Infrastructure.Views;

namespace PriraVik.Desktop.Shipping.Views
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

		/// <summary>
		/// DisplayIndex
		/// </summary>
		public int DisplayIndex
		{
			get;
			set;
		}

		#region IView Members

		/// <summary>
		/// ViewModel
		/// </summary>
		public IViewModel ViewModel
		{
			get
			{
				return DataContext as IViewModel;
			}
			set
			{
				// Setting a new view model rebinds the whole popup to it.
				DataContext = value;
			}
		}

		#endregion


	}
}
