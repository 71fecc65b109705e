/*
 * Code-behind for the TasSFSMSRateDownloadConfigPopupView XAML. The constructor loads the markup,
 * and ViewModel maps straight onto DataContext, so the assigned view model becomes the source for
 * every binding in the popup that has no source of its own.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.RateValidation.Views
{
    /// <summary>
    /// Interaction logic for TasSFSMSRateDownloadConfigPopupView.xaml
    /// </summary>
    public partial class TasSFSMSRateDownloadConfigPopupView : UserControl, ITasSFSMSRateDownloadConfigPopupView
    {
        public TasSFSMSRateDownloadConfigPopupView()
        {
            InitializeComponent();
        }
        #region Implements IView
        /// <summary>
        /// IView.DisplayIndex implementation
        /// </summary>
        public int DisplayIndex
        {
            get;
            set;
        }
        /// <summary>
        /// IView.ViewModel implementation
        /// </summary>
        public IViewModel ViewModel
        {
            get
            {
                // The explicit cast throws InvalidCastException if DataContext is a non-null
                // object that doesn't implement IViewModel.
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
