/*
 * WPF popup control that exposes its DataContext as an IViewModel, letting the caller set the view
 * model that the XAML layout binds to.
 */
using System.Windows.Controls;

namespace PriraVik.Desktop.Rating.Views
{
    /// <summary>
    /// Interaction logic for SmartPostDetailPopupView.xaml
    /// </summary>
    public partial class SmartPostDetailPopupView : UserControl, ISmartPostDetailPopupView
    {
        public SmartPostDetailPopupView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// An auto-property kept for callers; this class never reads it.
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
