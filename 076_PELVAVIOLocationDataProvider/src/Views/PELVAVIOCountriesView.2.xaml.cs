/*
 * Code-behind for the countries view, exposing its DataContext as the view model through
 * ICountriesView.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PELVAVIO.Location.DataProvider.Views
{
    /// <summary>
    /// Interaction logic for PELVAVIOCountriesView.xaml
    /// </summary>
    public partial class PELVAVIOCountriesView : UserControl, ICountriesView
    {
        public int DisplayIndex { get; set; }

        /// <summary>
        /// The cast throws if DataContext holds anything other than an IViewModel.
        /// </summary>
        public IViewModel ViewModel { get { return (IViewModel)this.DataContext; } set { this.DataContext = value; } }
        public PELVAVIOCountriesView()
        {
            InitializeComponent();

        }

    }
}
