namespace PELVAVIO.Shipping.GUI.Views
{
    #region Namespaces

    using System.Windows;
    using System.Windows.Controls;

    using PriraVik.Client.Infrastructure;

    #endregion

    /// <summary>
    /// Interaction logic for PrintDocumentPopupView.xaml
    /// </summary>
    public partial class PrintDocumentPopupView : UserControl, IPrintDocumentPopupView
    {
        /// <summary>
        /// Gets or sets the index of the display.
        /// </summary>
        /// <value>
        /// The index of the display.
        /// </value>
        public int DisplayIndex { get; set; }

        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <value>
        /// The view model.
        /// </value>
        public IViewModel ViewModel { get { return (IViewModel)this.DataContext; } set { this.DataContext = value; } }

        /// <summary>
        /// Loads the XAML, whose only named element is the service type combo box used to choose a
        /// service for printing.
        /// </summary>
        public PrintDocumentPopupView()
        {
            this.InitializeComponent();
        }
    }
}
