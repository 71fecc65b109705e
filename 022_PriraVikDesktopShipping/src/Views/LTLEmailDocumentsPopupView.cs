/*
 * A WPF user control that carries an integer index and keeps its view model in DataContext,
 * letting WPF bindings in the control read from that object without any field in this class.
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

    public partial class LTLEmailDocumentsPopupView : UserControl, ILTLEmailDocumentsPopupView, IView, System.Windows.Markup.IComponentConnector
    {
        #region Default Constructor

        public LTLEmailDocumentsPopupView()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The default is 0, and this class neither reads the value nor enforces any range on it.
        /// </summary>
        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // Because DataContext inherits down the element tree, this can return a parent's view
            // model when none was assigned to this control.
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
        #endregion
    }
}
