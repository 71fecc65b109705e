/*
 * Code-behind for a WPF user control that initialises its XAML and stores its view model in
 * DataContext, where its bindings pick it up.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.Views {
	/// <summary>
	/// Class LinkSettingsPopupView
	/// </summary>
	public partial class LinkSettingsPopupView : UserControl, ILinkSettingsPopupView {

		#region Constructor

		public LinkSettingsPopupView() {
			InitializeComponent();
		}

		#endregion

		#region IView Members

		public int DisplayIndex { get; set; }

		public IViewModel ViewModel {
			get {
				// Throws InvalidCastException when DataContext is not an IViewModel.
				return (IViewModel)DataContext;
			}
			set {
				DataContext = value;
			}
		}

		#endregion
	}
}
