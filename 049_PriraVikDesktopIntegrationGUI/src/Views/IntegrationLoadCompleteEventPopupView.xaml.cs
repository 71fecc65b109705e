/*
 * Code-behind for a WPF user control that builds its XAML content in the constructor and exposes
 * its DataContext as the view model, so its bindings resolve against whatever view model is
 * assigned.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.Views {
	/// <summary>
	/// Class IntegrationLoadCompleteEventPopupView
	/// </summary>
	public partial class IntegrationLoadCompleteEventPopupView : UserControl, IIntegrationLoadCompleteEventPopupView {

		#region Constructor

		public IntegrationLoadCompleteEventPopupView() {
			InitializeComponent();
		}

		#endregion

		#region IView Members

		public int DisplayIndex { get; set; }

		public IViewModel ViewModel {
			get {
				// The cast throws if DataContext holds something other than an IViewModel, such as
				// a value inherited from a parent element; null passes through unchanged.
				return (IViewModel)DataContext;
			}
			set {
				DataContext = value;
			}
		}

		#endregion
	}
}
