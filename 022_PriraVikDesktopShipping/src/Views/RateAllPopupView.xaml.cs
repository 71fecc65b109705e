/*
 * Backs the rate-all popup markup with a WPF user control holding only DisplayIndex and a view
 * model kept as DataContext.
 */
#define DEBUG_TRACE

using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Util;
using PriraVik.Client.Infrastructure.Views;
using PriraVik.Desktop.Shipping.ViewModels.Popups;

namespace PriraVik.Desktop.Shipping.Views
{
	/// <summary>
	/// Interaction logic for RateAllPopupView.xaml
	/// </summary>
	public partial class RateAllPopupView : UserControl, IRateAllPopupView
	{
		public RateAllPopupView()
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
				// Whatever view model is assigned here is inherited as DataContext by every child
				// element in the popup.
				DataContext = value;
			}
		}

		#endregion

	}
}
