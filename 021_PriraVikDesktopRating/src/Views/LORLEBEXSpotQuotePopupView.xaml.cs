/*
 * WPF popup control exposed through IFXFSpotQuotePopupView; its ViewModel reads and writes
 * DataContext, so the XAML markup binds to that view model.
 */
using System.Windows.Controls;
using PriraVik.Desktop.UIObjects.Rating;

namespace PriraVik.Desktop.Rating.Views
{
    /// <summary>
    /// Interaction logic for LORLEBEXSpotQuotePopupView.xaml
    /// </summary>
    public partial class LORLEBEXSpotQuotePopupView : UserControl, IFXFSpotQuotePopupView
    {
        public LORLEBEXSpotQuotePopupView()
        {
            InitializeComponent();

        }

        public int DisplayIndex { get; set; }

        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            get
            {
                // Without a local value, WPF inherits DataContext from the parent element, and
                // this getter then returns that inherited object.
                return (PriraVik.Client.Infrastructure.IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }
    }
}
