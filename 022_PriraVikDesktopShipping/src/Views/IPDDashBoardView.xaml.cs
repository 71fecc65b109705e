/*
 * Loads the control's markup and exposes DataContext as an IViewModel; reading ViewModel before
 * any assignment yields whatever DataContext WPF inherits from the parent element.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Shipping.Views
{
	public partial class IPDDashBoardView : UserControl, IIPDDashBoardView
	{
		public IPDDashBoardView()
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
