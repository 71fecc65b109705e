/*
 * Code-behind for the rate download job popup. Apart from loading its XAML, it only exposes
 * DisplayIndex, a stored number with no logic, and ViewModel, which is DataContext cast to
 * IViewModel.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.RateValidation.Views
{
    /// <summary>
    /// Interaction logic for RateDownloadJobPopupView.xaml
    /// </summary>
    public partial class RateDownloadJobPopupView : UserControl, IRateDownloadJobPopupView
    {
        public RateDownloadJobPopupView()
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
                // Reading before any assignment returns whatever DataContext holds, which may be
                // inherited from a parent element rather than set on this view.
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
