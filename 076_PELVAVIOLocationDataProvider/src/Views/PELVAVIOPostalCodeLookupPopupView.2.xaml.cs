/*
 * Code-behind for the postal code lookup popup; its view model is kept in the DataContext and read
 * back through IPostalCodeLookupPopupView.
 */
using PriraVik.Client.Infrastructure;
using System.Linq.Expressions;
using System.Windows.Controls;

namespace PELVAVIO.Location.DataProvider.Views
{
    /// <summary>
    /// Interaction logic for PELVAVIOPostalCodeLookupPopupView.xaml
    /// </summary>
    public partial class PELVAVIOPostalCodeLookupPopupView : UserControl, IPostalCodeLookupPopupView
    {
        public int DisplayIndex { get; set; }

        /// <summary>
        /// Reading throws if DataContext holds a non-IViewModel object.
        /// </summary>
        public IViewModel ViewModel { get { return (IViewModel)this.DataContext; } set { this.DataContext = value; } }
        public PELVAVIOPostalCodeLookupPopupView()
        {
            InitializeComponent();

        }
    }
}
