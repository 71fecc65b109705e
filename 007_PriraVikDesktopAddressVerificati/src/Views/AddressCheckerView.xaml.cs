/*
 * A view for IAddressCheckerView that keeps its view model in the WPF DataContext, so XAML
 * bindings resolve against whichever model is assigned.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.AddressVerification.Views
{
	/// <summary>
	/// Interaction logic for AddressCheckerView.xaml
	/// </summary>
	public partial class AddressCheckerView : UserControl, IAddressCheckerView
    {
		public AddressCheckerView()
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
