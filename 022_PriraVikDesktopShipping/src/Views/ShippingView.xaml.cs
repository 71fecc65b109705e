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
    }
}
