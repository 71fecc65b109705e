/*
 * Code-behind for the postal code lookup popup view. ViewModel reads and writes the DataContext,
 * so setting it rebinds the view's XAML to that object.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Location.DataProvider.Views
{
    /// <summary>
    /// Interaction logic for PELVAVIOPostalCodeLookupPopupView.xaml
    /// </summary>
    public partial class PELVAVIOPostalCodeLookupPopupView : UserControl, IPostalCodeLookupPopupView
    {

        public PELVAVIOPostalCodeLookupPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get
            {
                // A null DataContext gives null; any other object that is not an IViewModel throws
                // here.
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }
}
