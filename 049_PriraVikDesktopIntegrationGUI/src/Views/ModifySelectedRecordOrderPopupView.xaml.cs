/*
 * Code-behind for a WPF user control that loads its XAML and treats DataContext as its view model,
 * making ViewModel a typed view of the binding source.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.Views {
	/// <summary>
	/// Class ModifySelectedRecordOrderPopupView
	/// </summary>
	public partial class ModifySelectedRecordOrderPopupView : UserControl, IModifySelectedRecordOrderPopupView {

		#region Constructor

		public ModifySelectedRecordOrderPopupView() {
			InitializeComponent();
		}

		#endregion

		#region IView Members

		public int DisplayIndex { get; set; }

		public IViewModel ViewModel {
			get {
				// Returns null when no DataContext is set and throws when DataContext is not an
				// IViewModel.
				return (IViewModel)DataContext;
			}
			set {
				DataContext = value;
			}
		}

		#endregion
	}
}
