/*
 * A WPF user control that keeps a stored integer index and reads and writes its view model through
 * DataContext, so bindings in its content follow whatever object is assigned.
 */
namespace PriraVik.Desktop.Shipping.Views
{
    #region Using Directives

    using PriraVik.Client.Infrastructure;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;

    #endregion Using Directives

    public partial class LabelReprintPopupView : UserControl, ILabelReprintPopupView, IView, System.Windows.Markup.IComponentConnector
    {
        #region Public Properties

        /// <summary>
        /// Any integer is accepted, and the control keeps it only for callers to read.
        /// </summary>
        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            // No copy is made, so the control binds to the exact object passed in.
            set { this.DataContext = value; }
        }
        #endregion

        #region Default Constructor

        public LabelReprintPopupView()
        {
            // The control's content is built here, so named elements are usable only once this
            // call returns.
            this.InitializeComponent();
        }

        #endregion
    }
}
