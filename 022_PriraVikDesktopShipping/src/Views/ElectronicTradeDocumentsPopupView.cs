/*
 * A WPF user control whose only state beyond its visual tree is an integer index, with its view
 * model kept in DataContext rather than in a field.
 */
namespace PriraVik.Desktop.Shipping.Views
{
	#region Using Directives

	using PriraVik.Client.Infrastructure;
	using System.CodeDom.Compiler;
	using System.Runtime.CompilerServices;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Markup;
	using System.Windows.Media.Animation;

	#endregion Using Directives

	public partial class ElectronicTradeDocumentsPopupView : UserControl, IElectronicTradeDocumentsPopupView, IView, System.Windows.Markup.IComponentConnector
	{
		#region Default Constructor

		public ElectronicTradeDocumentsPopupView()
		{
			// Building the visual content here, inside the constructor, means a new instance is
			// fully formed before a view model is assigned.
			this.InitializeComponent();
		}

		#endregion

		#region Public Properties

		public int DisplayIndex { get; set; }

		public IViewModel ViewModel
		{
			// Reading back returns whatever DataContext currently holds, including a value
			// inherited from a parent element if none was set directly.
			get { return (IViewModel)this.DataContext; }
			set { this.DataContext = value; }
		}
		#endregion
	}
}
