/*
 * WPF user control for the download-choice popup. Its view model lives in DataContext, so the XAML
 * bindings and the ViewModel property always point at the same object.
 */
using PriraVik.Client.Infrastructure;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Tracking.Views
{
    /// <summary>
    /// Interaction logic for ChooseDownloadPopupView.xaml
    /// </summary>
    public partial class ChooseDownloadPopupView : UserControl, IChooseDownloadPopupView
    {
        public ChooseDownloadPopupView()
        {
            InitializeComponent();
        }

        #region IneterFace
        /// <summary>
        /// The host assigns and reads this value; this class never uses it.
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
        #endregion
    }
}
