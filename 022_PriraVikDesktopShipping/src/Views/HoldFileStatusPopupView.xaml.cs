/*
 * Builds the control's visual tree in the constructor; the view model is held only in DataContext,
 * so assigning ViewModel rebinds the whole control.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.Shipping.Views
{
	/// <summary>
	/// Interaction logic for HoldFileStatusPopupView.xaml
	/// </summary>
	public partial class HoldFileStatusPopupView : UserControl, IHoldFileStatusPopupView
	{
		public HoldFileStatusPopupView()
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
