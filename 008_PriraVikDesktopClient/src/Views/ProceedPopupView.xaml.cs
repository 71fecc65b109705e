/*
 * Code-behind for a popup that builds its content from XAML and exposes the data context as its
 * view model for the XAML bindings.
 */
namespace PriraVik.Desktop.Client.Views
{
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Interaction logic for ProceedPopupView.xaml
    /// </summary>
    public partial class ProceedPopupView : IProceedPopupView
    {
        public ProceedPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // The cast throws for a data context of another type, and a null data context yields
            // null.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
