/*
 * Code-behind for a XAML control implementing IImpliedDecimalPopupView; ViewModel wraps
 * DataContext, so bindings in the markup follow whatever is assigned.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
	/// Interaction logic for ImpliedDecimalPopupView.xaml
	public partial class ImpliedDecimalPopupView : UserControl, IImpliedDecimalPopupView
	{
		#region Ctor

		public ImpliedDecimalPopupView()
		{
			InitializeComponent();
		} 

		#endregion 

		#region Interface Impls

		/// <summary>
		/// Only stored; this class never reads it.
		/// </summary>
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
