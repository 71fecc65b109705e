/*
 * WPF popup control that holds its view model in DataContext, so the XAML binds to whatever the
 * ViewModel setter receives.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Rating.Views
{
    /// <summary>
    /// Interaction logic for RateDisclaimerPopupView.xaml
    /// </summary>
    public partial class RateDisclaimerPopupView : UserControl, IRateDisclaimerPopupView
    {
        public RateDisclaimerPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get
            {
                // The cast throws InvalidCastException for a DataContext that is not an
                // IViewModel, and yields null when none is present.
                return (IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }
    }
}
