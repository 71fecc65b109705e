/*
 * WPF popup control whose code-behind only loads the XAML and relays the view model through
 * DataContext for the markup's bindings.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Desktop.UIObjects.Rating;
using PriraVik.Desktop.UIObjects.Rating.Constants;

namespace PriraVik.Desktop.Rating.Views
{
    /// <summary>
    /// Interaction logic for RateAllPopupView.xaml
    /// </summary>
    public partial class RateAllPopupView : UserControl, IRateAllPopupView
    {
        public RateAllPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            get
            {
                return (PriraVik.Client.Infrastructure.IViewModel)DataContext;
            }
            set
            {
                // Setting a new object makes the markup's bindings evaluate against it.
                DataContext = value;
            }
        }
    }
}
