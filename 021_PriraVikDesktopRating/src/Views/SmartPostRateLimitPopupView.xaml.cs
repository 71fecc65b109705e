/*
 * WPF popup control whose view model is held in DataContext; ViewModel reads it back with a cast
 * and writes it directly.
 */
using System.Windows.Controls;

namespace PriraVik.Desktop.Rating.Views
{
    /// <summary>
    /// Interaction logic for SmartPostRateLimitPopupView.xaml
    /// </summary>
    public partial class SmartPostRateLimitPopupView : UserControl, ISmartPostRateLimitPopupView
    {
        public SmartPostRateLimitPopupView()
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
                // The value is already typed IViewModel, so anything stored here passes the
                // getter's cast; only a DataContext set some other way can fail it.
                DataContext = value;
            }
        }
    }
}
