/*
 * Implements IDefaultNullValuePopupView for a XAML-defined control; the view model lives in
 * DataContext and the property only casts on read.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
	/// Interaction logic for DefaultNullValuePopupView.xaml
	public partial class DefaultNullValuePopupView : UserControl, IDefaultNullValuePopupView
	{
		#region Ctor

		public DefaultNullValuePopupView()
		{
			InitializeComponent();
		} 

		#endregion 

		#region Interface Impls

		public int DisplayIndex { get; set; }

		public IViewModel ViewModel
		{
			get
			{
				// Returns null when DataContext is null.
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
