/*
 * Code-behind for a WPF user control that builds its XAML and keeps its view model in DataContext
 * so that declared bindings resolve against it.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.Views {
	/// <summary>
	/// Class RecordSelectionPopupView
	/// </summary>
	public partial class RecordSelectionPopupView : UserControl, IRecordSelectionPopupView {

		#region Constructor

		public RecordSelectionPopupView() {
			InitializeComponent();
		}

		#endregion

		#region IView Members

		public int DisplayIndex { get; set; }

		public IViewModel ViewModel {
			get {
				// Throws InvalidCastException if DataContext is not an IViewModel.
				return (IViewModel)DataContext;
			}
			set {
				DataContext = value;
			}
		}

		#endregion
	}
}
