/*
 * A WPF user control that pairs a stored integer index with a view model kept in DataContext, so
 * assigning the view model is all it takes to bind the control's content.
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

    public partial class IntegrationExtendedKeysPopupView : UserControl, IIntegrationExtendedKeysPopupView, IView, System.Windows.Markup.IComponentConnector
    {
        #region Public Properties

        /// <summary>
        /// This is a plain stored integer that defaults to 0 and is never validated by the control.
        /// </summary>
        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            // The setter does no type check, and a later get on a non-IViewModel value throws.
            set { this.DataContext = value; }
        }
        #endregion

        #region Default Constructor

        public IntegrationExtendedKeysPopupView()
        {
            // The control's content is created here, so it exists before any view model is
            // attached.
            this.InitializeComponent();
        }

        #endregion
    }
}
