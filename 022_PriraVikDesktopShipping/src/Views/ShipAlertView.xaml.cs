/*
 * Presents the ship alert screen as a WPF user control; its constructor builds the visual tree
 * from the XAML, and the view model it displays is passed in through the ViewModel property, which
 * stores it as DataContext so that bindings in the markup pick it up.
 */
#define DEBUG_TRACE

using System.Windows;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Logging;
using PriraVik.Client.Infrastructure.Util;
using PriraVik.Client.Infrastructure.Views;
using System.Windows.Threading;
using PriraVik.Desktop.Shipping.ViewModels;
using System.Windows.Controls;
using PriraVik.Desktop.Shipping.Adapters;

namespace PriraVik.Desktop.Shipping.Views
{
    /// <summary>
    /// Interaction logic for ShipAlertView.xaml
    /// </summary>
    public partial class ShipAlertView : UserControl, IShipAlertView
    {

        /// <summary>
        /// ShipAlertView
        /// </summary>
        public ShipAlertView()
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
                // Returns null, not an exception, when DataContext is unset or of another type.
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
