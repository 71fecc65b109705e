namespace PELVAVIO.Shipping.GUI.Views
{
    #region Namespaces

    using System.Windows.Controls;

    using PriraVik.Client.Infrastructure;

    #endregion

    /// <summary>
    /// Interaction logic for manifestprintpromptpopupview.xaml
    /// </summary>
    public partial class ManifestPrintPromptPopupView : UserControl, IManifestPrintPromptPopupView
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
        /// Loads the XAML; all content comes from the bound view model.
        /// </summary>
        public ManifestPrintPromptPopupView()
        {
            this.InitializeComponent();
        }
    }
}
