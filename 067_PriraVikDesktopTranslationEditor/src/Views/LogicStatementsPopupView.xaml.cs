/*
 * Implements ILogicStatementsPopupView for a XAML-defined control, with ViewModel acting as a
 * typed alias for DataContext.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.TranslationEditor.GUI.Views
{
	/// Interaction logic for LogicStatementsPopupView.xaml
	public partial class LogicStatementsPopupView : UserControl, ILogicStatementsPopupView
	{
		#region Ctor

		public LogicStatementsPopupView()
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
				// An unset local DataContext may come from a parent element through WPF
				// inheritance.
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
