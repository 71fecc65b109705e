/*
 * Code-behind for the countries view, exposing its DataContext as an IViewModel so that the
 * assigned view model becomes the binding source of the XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Location.DataProvider.Views
{
    /// <summary>
    /// Interaction logic for PELVAVIOCountriesView.xaml
    /// </summary>
    public partial class PELVAVIOCountriesView : UserControl, ICountriesView
    {
        public PELVAVIOCountriesView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get
            {
                // A null DataContext returns null; a DataContext that is not an IViewModel makes
                // this cast throw.
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }
}
