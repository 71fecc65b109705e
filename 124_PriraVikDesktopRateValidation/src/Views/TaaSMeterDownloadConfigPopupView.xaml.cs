/*
 * Code-behind for the TaaS meter download configuration popup. InitializeComponent builds the
 * XAML-defined content, and the ViewModel property stores its value as DataContext, so bindings in
 * that XAML read from the assigned view model.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.RateValidation.Views
{
    /// <summary>
    /// Interaction logic for TaaSMeterDownloadConfigPopupView.xaml
    /// </summary>
    public partial class TaaSMeterDownloadConfigPopupView : UserControl, ITaaSMeterDownloadConfigPopupView
    {
        public TaaSMeterDownloadConfigPopupView()
        {
            InitializeComponent();
        }
        #region Implements IView
        /// <summary>
        /// IView.DisplayIndex implementation
        /// </summary>
        public int DisplayIndex
        {
            // DisplayIndex is only stored here; nothing in this class reads it.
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
