/*
 * A WPF user control that holds an integer display index and routes its view model through
 * DataContext, where the control's bindings pick it up.
 */
namespace PriraVik.Desktop.Shipping.Views
{
	#region Using Directives

	using System.Windows.Controls;
	using BO = PriraVik.BusinessObjects;
	using PriraVik.Client.Infrastructure;
	using System.CodeDom.Compiler;
	using System.Runtime.CompilerServices;
	using System.Windows;
	using System.Windows.Ink;
	using System.Windows.Markup;
	using System.Windows.Media.Animation;

	#endregion Using Directives

	public partial class EditOpenShipmentPopupView : UserControl, IEditOpenShipmentPopupView, IView, System.Windows.Markup.IComponentConnector
	{
		#region Default Constructor

		public EditOpenShipmentPopupView()
		{
			this.InitializeComponent();
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// An automatic property that starts at 0; the class only stores it and never reads it.
		/// </summary>
		public int DisplayIndex { get; set; }

		public IViewModel ViewModel
		{
			get { return (IViewModel)this.DataContext; }
			// Assigning DataContext here replaces the value that child elements inherit, so every
			// binding below re-evaluates against the new view model.
			set { this.DataContext = value; }
		}
		#endregion
	}
}
