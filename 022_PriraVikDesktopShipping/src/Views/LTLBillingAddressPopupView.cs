/*
 * A WPF user control that builds its content in its constructor and exposes DataContext through
 * ViewModel, so whatever view model a caller sets becomes the source for all of its bindings.
 */
namespace PriraVik.Desktop.Shipping.Views
{
	#region Using Directives

	using BO = PriraVik.BusinessObjects;
	using PriraVik.BusinessObjects.Validation;
	using PriraVik.Client.Infrastructure;
	using PriraVik.Desktop.Shipping.Converters;
	using Microsoft.Practices.Prism.Commands;
	using System.Windows;
	using System.Windows.Controls;

	using System.CodeDom.Compiler;
	using System.Runtime.CompilerServices;
	using System.Windows.Markup;
	using System.Windows.Media.Animation;

	#endregion Using Directives

	public partial class LTLBillingAddressPopupView : UserControl, ILTLBillingAddressPopupView, IView, System.Windows.Markup.IComponentConnector
	{
		#region Default Constructor

		public LTLBillingAddressPopupView()
		{
			// InitializeComponent has to come first, because the control's content does not exist
			// until it has run.
			this.InitializeComponent();
		}

		#endregion

		#region Public Properties

		public int DisplayIndex { get; set; }

		public IViewModel ViewModel
		{
			// An explicit cast, so a DataContext of the wrong type makes this getter throw instead
			// of returning null; an unset DataContext returns null.
			get { return (IViewModel)this.DataContext; }
			set { this.DataContext = value; }
		}
		#endregion
	}
}
