/*
 * Implements IKeepTextPopupView over a XAML-built control, storing the view model in DataContext
 * for the markup's bindings.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
	/// Interaction logic for KeepTextPopupView.xaml
	public partial class KeepTextPopupView : UserControl, IKeepTextPopupView
	{
		#region Ctor

		public KeepTextPopupView()
		{
			// Creates the elements declared in the XAML; without it the control stays empty.
			InitializeComponent();
		} 

		#endregion 

		#region Interface Impls

		public int DisplayIndex { get; set; }

		public IViewModel ViewModel
		{
			get
			{
				return ((IViewModel)this.DataContext);
			}
			set
			{
				this.DataContext = value;
			}
		}

		#endregion
	}
}
