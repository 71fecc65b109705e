/*
 * A WPF user control that keeps its view model only in DataContext, so the bindings in its content
 * resolve against whatever view model a caller assigns, and reading it back returns that same
 * object.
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

	public partial class DryIceView : UserControl, IDryIceView, IView, System.Windows.Markup.IComponentConnector
	{
		#region Default Constructor

		public DryIceView()
		{
			// InitializeComponent builds the control's content, so it runs first, before any code
			// touches that content.
			this.InitializeComponent();
		}

		#endregion

		#region Public Properties

		public int DisplayIndex { get; set; }

		public IViewModel ViewModel
		{
			// The cast throws InvalidCastException if DataContext holds something other than an
			// IViewModel, while a null DataContext simply comes back as null.
			get { return (IViewModel)this.DataContext; }
			set { this.DataContext = value; }
		}
		#endregion
	}
}
