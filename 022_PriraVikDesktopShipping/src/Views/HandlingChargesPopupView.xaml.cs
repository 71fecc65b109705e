/*
 * Loads the control's XAML content and exposes its WPF DataContext as a typed ViewModel, alongside
 * a freely settable DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Shipping.Views
{
	public partial class HandlingChargesPopupView : IHandlingChargesPopupView
	{
		public HandlingChargesPopupView()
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
