/*
 * UserControl code-behind that builds its markup-defined tree, then stores and returns the view
 * model through the inherited DataContext property.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.Shipping.Views
{
	public partial class HoldAtLocationSelectionWindowPopupView : UserControl, IHoldAtLocationSelectionWindowPopupView
	{
		public HoldAtLocationSelectionWindowPopupView()
		{
			InitializeComponent();
		}

		public int DisplayIndex { get; set; }

		public IViewModel ViewModel
		{
			// The explicit cast throws InvalidCastException when DataContext holds an object that
			// is not an IViewModel, while null reads back as null.
			get { return (IViewModel) DataContext; }
			set { DataContext = value; }
		}
	}
}
