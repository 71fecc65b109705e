/*
 * WPF user control that implements ITNTPopupView; the host sets ViewModel, which becomes the
 * DataContext its XAML bindings resolve against.
 */
using PriraVik.Client.Infrastructure;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Tracking.Views
{
    /// <summary>
    /// Interaction logic for PELVAVIOPopupView.xaml
    /// </summary>
    public partial class PELVAVIOPopupView : UserControl, ITNTPopupView
    {
        public PELVAVIOPopupView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Assigned by the host; nothing in this control reads it.
        /// </summary>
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
