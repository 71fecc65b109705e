/*
 * Code-behind for a popup that builds its XAML layout and keeps its view model as the data
 * context, so its bindings resolve against it.
 */
namespace PriraVik.Desktop.Client.Views
{
    using System.Windows;
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Interaction logic for ProductCodePopupView.xaml
    /// </summary>
    public partial class ProductCodePopupView : IProductCodePopupView
    {
        public ProductCodePopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // The cast throws if the data context is not an IViewModel, and a null data context
            // comes back as null.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
