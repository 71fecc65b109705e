/*
 * Wraps the priority alert screen in a WPF user control that carries no logic of its own: the
 * constructor loads the XAML, and the ViewModel property reads and writes DataContext directly.
 */
#define DEBUG_TRACE

using System.Windows;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Util;
using PriraVik.Client.Infrastructure.Views;
using System.Windows.Threading;
using PriraVik.Desktop.Shipping.ViewModels;
using System.Windows.Controls;

namespace PriraVik.Desktop.Shipping.Views
{
    /// <summary>
    /// Interaction logic for PriorityAlertView.xaml
    /// </summary>
    public partial class PriorityAlertView : UserControl, IPriorityAlertView
    {
        public PriorityAlertView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// DisplayIndex
        /// </summary>
        public int DisplayIndex
        {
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
                // Yields null when DataContext is not an IViewModel, so callers should not assume
                // a non-null result.
                return DataContext as IViewModel;
            }
            set
            {
                DataContext = value;
            }
        }

        #endregion
    }
}
