/*
 * Hosts the port mapping database screen as a WPF user control whose view model lives in
 * DataContext, so every binding in its XAML resolves against whatever the ViewModel setter stores.
 */
#define DEBUG_TRACE

using System.Windows;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Logging;
using PriraVik.Client.Infrastructure.Util;
using PriraVik.Client.Infrastructure.Views;
using System.Windows.Threading;
using System.Windows.Controls;
using PriraVik.Desktop.Shipping.ViewModels;
using PriraVik.Desktop.Shipping.Shipments;

namespace PriraVik.Desktop.Shipping.Views
{
    /// <summary>
    /// Interaction logic for PortMappingDatabaseView.xaml
    /// </summary>
    public partial class PortMappingDatabaseView : UserControl, IPortMappingDatabaseView
    {
        public PortMappingDatabaseView()
        {
            // Loads the paired XAML markup and creates its named elements.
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
                // Returns null rather than throwing when DataContext is empty or holds an object
                // that is not an IViewModel.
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
