/*
 * Provides the preassigned tracking number popup as a WPF user control; the view model handed to
 * it is kept only as DataContext, which child elements inherit, so the popup's XAML bindings read
 * from it.
 */
#define DEBUG_TRACE

using System.Windows;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Logging;
using PriraVik.Client.Infrastructure.Util;
using PriraVik.Client.Infrastructure.Views;
using System.Windows.Threading;
using System.Windows.Controls;

namespace PriraVik.Desktop.Shipping.Views
{
    /// <summary>
    /// Interaction logic for PreassignedTrackingNumberPopupView.xaml
    /// </summary>
    public partial class PreassignedTrackingNumberPopupView : UserControl, IPreassignedTrackingNumberPopupView
    {
        public PreassignedTrackingNumberPopupView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// DisplayIndex
        /// </summary>
        public int DisplayIndex
        {
            // Plain auto-property that defaults to 0.
            get;
            set;
        }

        #region IView Members

        /// <summary>
        /// ViewModel
        /// </summary>
        public IViewModel ViewModel
        {
            get
            {
                return DataContext as IViewModel;
            }
            set
            {
                // Replacing the DataContext makes existing bindings re-evaluate against the new
                // object.
                DataContext = value;
            }
        }

        #endregion
    }
}
