using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
using PriraVik.Scale.SPK.ViewModels;

namespace PriraVik.Scale.SPK.Views
{
	/// <summary>
	/// Interaction logic for SettingsPopupView.xaml
	/// </summary>
	public partial class SettingsPopupView : UserControl, ISettingsPopupView
	{
		#region Constructors

		public SettingsPopupView()
		{
			InitializeComponent();
		}

		#endregion //Constructors

		#region Properties

		public int DisplayIndex{ get; set; }

		/// <summary>
		/// Simply returns as IViewModel
		/// </summary>
		public IViewModel ViewModel
		{
			get
			{
				// Returns null while DataContext is null; throws InvalidCastException if
				// DataContext holds something that is not an IViewModel.
				return ((IViewModel)DataContext);
			}
			set
			{
				DataContext = value;
			}
		}

		#endregion //Properties
	}//End: Class
}//End: Namespace
