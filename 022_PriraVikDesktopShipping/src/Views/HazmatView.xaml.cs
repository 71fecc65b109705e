/*
 * Builds the control from its markup and reads or writes the view model through DataContext, with
 * a plain DisplayIndex beside it.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Shipping.Views
{
	public partial class HazMat : IHazMatView
	{
		public HazMat()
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
