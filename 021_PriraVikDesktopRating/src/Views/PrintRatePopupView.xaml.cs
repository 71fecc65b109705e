/*
 * Code-behind for a WPF popup that keeps no state of its own beyond DisplayIndex; its data comes
 * from the view model placed in DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Desktop.UIObjects.Rating;

namespace PriraVik.Desktop.Rating.Views
{
    /// <summary>
    /// Interaction logic for PrintRatePopupView.xaml
    /// </summary>
    public partial class PrintRatePopupView : UserControl, IPrintRatePopupView
    {
        public PrintRatePopupView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stored only; nothing in this class reads it.
        /// </summary>
        public int DisplayIndex { get; set; }

        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            get
            {
                return (PriraVik.Client.Infrastructure.IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }
    }
}
