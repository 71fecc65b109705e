/*
 * A WPF user control that builds its content when constructed and exposes DataContext as an
 * IViewModel, so setting ViewModel is what feeds its bindings.
 */
using PriraVik.Client.Infrastructure;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace PriraVik.Desktop.Shipping.Views
{
	public partial class ExpressTagAvailabilityPopupView : UserControl, IExpressTagAvailabilityPopupView, IView, System.Windows.Markup.IComponentConnector
	{
		#region Default Constructor

		public ExpressTagAvailabilityPopupView()
		{
			this.InitializeComponent();
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Stored without any checks, so negative values are accepted, and the value has no effect
		/// on the control's own layout.
		/// </summary>
		public int DisplayIndex { get; set; }

		public IViewModel ViewModel
		{
			get { return (IViewModel)this.DataContext; }
			set { this.DataContext = value; }
		}
		#endregion
	}
}
