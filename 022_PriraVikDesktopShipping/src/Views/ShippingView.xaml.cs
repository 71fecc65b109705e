namespace PriraVik.Desktop.Shipping.Views
{
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Interaction logic for ShippingView.xaml
    /// </summary>
    public partial class ShippingView : IShippingView
    {
        public ShippingView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Determines the order at which this view should be displayed.
        /// </summary>
        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // Throws InvalidCastException if DataContext holds a non-IViewModel; a null
            // DataContext returns null.
            get { return (IViewModel)DataContext; }
            // Child elements inherit this DataContext, so their bindings resolve against the view
            // model.
            set { DataContext = value; }
        }

        /// <summary>A key typed in a weight field tells the view model the weight is typed in.</summary>
        private void Weight_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            var vm = DataContext as PriraVik.Desktop.Shipping.ViewModels.ShippingViewModel;
            if (vm != null && vm.WeightKeyPressedCommand.CanExecute(e.Key)) vm.WeightKeyPressedCommand.Execute(e.Key);
        }
    }
}
