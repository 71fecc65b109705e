/*
 * Initialises the markup-defined content and maps ViewModel straight onto DataContext, so bindings
 * in the markup see whatever view model is assigned.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.Shipping.Views
{
	public partial class HoldAtLocationView : IHoldAtLocationView
	{
		public HoldAtLocationView()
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
