namespace PriraVik.Desktop.Locator.Views
{
    using PriraVik.Client.Infrastructure;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// LocatorView.xaml
    /// </summary>
    public partial class LocatorView : UserControl, ILocatorView
    {
        /// <summary>
        /// Not read anywhere in this view's code.
        /// </summary>
        public int DisplayIndex { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LocatorView"/> class.
        /// </summary>
        public LocatorView()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <value>
        /// The view model.
        /// </value>
        public IViewModel ViewModel
        {
            // The view model is the DataContext itself, so setting it rebinds the whole view; the
            // getter's cast throws if DataContext holds another type.
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
