/*
 * Code-behind for the main database copy view: loads the XAML and maps ViewModel onto DataContext
 * for binding.
 */
namespace PriraVik.DatabaseCopy.Desktop.Views
{
    using System.Windows.Controls;
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : UserControl, IMainView
    {
        public MainView()
        {
            this.InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // Null passes through, but any non-IViewModel DataContext makes this cast throw.
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
