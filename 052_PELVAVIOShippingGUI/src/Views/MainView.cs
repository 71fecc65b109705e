namespace PELVAVIO.Shipping.GUI.Views
{
    #region Namespaces
    using System.Windows;
    using System.Windows.Controls;

    using PriraVik.Client.Infrastructure;

    using PELVAVIO.Shipping.GUI.ViewModels;

    #endregion

    /// <summary>
    /// Interaction logic for mainview.xaml
    /// </summary>
    public partial class MainView : UserControl, IMainView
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
        public IViewModel ViewModel
        {
            // The cast throws if DataContext is set to an object that is not an IViewModel; null
            // passes through.
            get { return (IViewModel)this.DataContext; }

            // Assigning here replaces the DataContext inherited from the parent element.
            set { this.DataContext = value; }
        }

        public MainView()
        {
            this.InitializeComponent();
        }

        private void SpecialServiceTypes_PELVAVIO_COD_Click(object sender, RoutedEventArgs e)
        {
            // Clicks before a view model is assigned are ignored rather than failing on the cast
            // below.
            if (this.ViewModel != null)
            {
                // COD only reaches the view model when the box becomes checked; unchecking sends
                // nothing, unlike the return shipment handler.
                if (this.SpecialServiceTypes_PELVAVIO_COD.IsChecked.Value)
                {
                    var specialServices = BusinessObjects.Enums.SpecialServiceTypes.PELVAVIO_COD;
                    ((MainViewModel)this.ViewModel).EditSpecialServiceCommand.Execute(specialServices);
                }
            }
        }

        private void SpecialServiceTypes_PELVAVIO_RETURN_SHIPMENT_Click(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel != null)
            {
                // Runs on every click, checked or unchecked, so the command must treat it as a
                // toggle.
                var specialServices = BusinessObjects.Enums.SpecialServiceTypes.PELVAVIO_RETURN_SHIPMENT;
                ((MainViewModel)this.ViewModel).EditSpecialServiceCommand.Execute(specialServices);
            }
        }
    }
}
