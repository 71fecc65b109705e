/*
 * WPF code-behind that loads its XAML layout and keeps its view model in DataContext for the
 * markup's bindings.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Databases.Views
{
    /// <summary>
    /// Interaction logic for WebServicesView.xaml
    /// </summary>
    public partial class WebServicesView : UserControl, IWebServices
    {
        public WebServicesView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stored as given, with no range check; 0 until set.
        /// </summary>
        public int DisplayIndex
        {
            get;
            set;
        }

        public IViewModel ViewModel
        {
            // Cast throws when DataContext is not a view model; null passes through.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
