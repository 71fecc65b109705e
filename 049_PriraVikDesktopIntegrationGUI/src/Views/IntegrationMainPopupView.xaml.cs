/*
 * Code-behind for a WPF user control whose view model is simply its DataContext, so assigning
 * ViewModel rebinds everything declared in the XAML.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.Views {
	/// <summary>
	/// Class IntegrationMainPopupView
	/// </summary>
	public partial class IntegrationMainPopupView : UserControl, IIntegrationMainPopupView {

		#region Constructor

		public IntegrationMainPopupView() {
			InitializeComponent();
		}

		#endregion

		#region IView Members

		public int DisplayIndex { get; set; }

		public IViewModel ViewModel {
			get {
				// An unassigned DataContext returns null here; a non-IViewModel value makes the
				// cast throw.
				return (IViewModel)DataContext;
			}
			set {
				DataContext = value;
			}
		}

		#endregion
	}
}
