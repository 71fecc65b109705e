/*
 * WPF user control implementing ITNTTrackingSinglePopupView. Setting ViewModel replaces
 * DataContext, so bindings in the XAML re-evaluate against the new object, and reading ViewModel
 * casts DataContext back.
 */
using PriraVik.Client.Infrastructure;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Tracking.Views
{
    /// <summary>
    /// Interaction logic for PELVAVIOTrackingSinglePopupView.xaml
    /// </summary>
    public partial class PELVAVIOTrackingSinglePopupView : UserControl, ITNTTrackingSinglePopupView
    {
        public PELVAVIOTrackingSinglePopupView()
        {
            // Loads the markup; named elements and bindings are unavailable before this call.
            InitializeComponent();
        }

        public int DisplayIndex
        {
            get;
            set;
        }

        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }
}
