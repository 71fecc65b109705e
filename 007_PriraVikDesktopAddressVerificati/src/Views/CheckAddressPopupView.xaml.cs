/*
 * A popup view for ICheckAddressPopupView that keeps its assigned view model in the WPF
 * DataContext, so the XAML bindings follow whichever model is set.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.AddressVerification.Views
{
	/// <summary>
	/// Interaction logic for CheckAddressPopupView.xaml
	/// </summary>
	public partial class CheckAddressPopupView : UserControl, ICheckAddressPopupView
    {
		public CheckAddressPopupView()
		{
			this.InitializeComponent();
		}
		#region IView Members

		public int DisplayIndex {get; set;}

		public IViewModel ViewModel
		{
			get
			{
				// The cast throws if DataContext holds a value that is not an IViewModel.
				return (IViewModel) this.DataContext;
			}

			set
			{
				this.DataContext = value;
			}
		}

		#endregion
    }
}
