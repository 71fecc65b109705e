/*
 * UserControl code-behind that loads its markup, keeps DisplayIndex as plain state and routes
 * ViewModel through DataContext.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.Shipping.Views
{
	public partial class IORPopupView : UserControl, IIORPopupView
	{
		public IORPopupView()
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
