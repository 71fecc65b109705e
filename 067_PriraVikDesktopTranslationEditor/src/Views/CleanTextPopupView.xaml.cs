/*
 * Loads its XAML in the constructor and implements ICleanTextPopupView, using DataContext to hold
 * the view model.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
	/// Interaction logic for CleanTextPopupView.xaml
	public partial class CleanTextPopupView : UserControl, ICleanTextPopupView
	{
		#region Ctor

		public CleanTextPopupView()
		{
			InitializeComponent();
		} 

		#endregion 

		#region Interface Impls

		public int DisplayIndex
		{
			get;
			set;
		}

		public IViewModel ViewModel
		{
			get
			{
				// If no value was set on this control, WPF may return a DataContext inherited from
				// a parent element.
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
