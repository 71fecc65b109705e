/*
 * A UserControl that loads its XAML markup and presents its DataContext as the view model its
 * bindings read from.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.Views
{
    /// <summary>
    /// Interaction logic for BlockedTypePopupView.xaml
    /// </summary>
    public partial class BlockedTypePopupView : UserControl, IBlockedTypePopupView
    {
        public BlockedTypePopupView()
        {
            InitializeComponent();
        }

        #region IView Members

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // Explicit cast: null passes through, but a DataContext of any other type throws
            // InvalidCastException.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
        #endregion
        
    }
}
