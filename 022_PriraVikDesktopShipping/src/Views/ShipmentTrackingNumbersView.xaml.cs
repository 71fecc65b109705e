/*
 * Hosts the shipment tracking numbers screen as a WPF user control whose ViewModel property is a
 * typed view over DataContext, so the XAML bindings and the code share one object.
 */
#define DEBUG_TRACE

using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Util;
using PriraVik.Client.Infrastructure.Views;
using PriraVik.Desktop.Shipping.ViewModels;

namespace PriraVik.Desktop.Shipping.Views
{
	/// <summary>
	/// Interaction logic for ShipmentTrackingNumbersView.xaml
	/// </summary>
	public partial class ShipmentTrackingNumbersView : UserControl, IShipmentTrackingNumbersView
	{
		public ShipmentTrackingNumbersView()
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
                // A DataContext that does not implement IViewModel reads back as null.
                return DataContext as IViewModel;
            }
            set
            {
                DataContext = value;
            }
        }

		#endregion
	}
}
