/*
 * Loads XAML in its constructor and implements IDefaultValuePopupView, exposing DataContext as an
 * IViewModel through the ViewModel property.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
	/// Interaction logic for DefaultValuePopupView.xaml
	public partial class DefaultValuePopupView : UserControl, IDefaultValuePopupView
	{
		#region Ctor

		public DefaultValuePopupView()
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
				// Throws InvalidCastException if the context object does not implement IViewModel.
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
