/*
 * Code-behind for the auto-process popup user control; it loads its XAML and stores its view model
 * in DataContext.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.IntegrationInteraction.Views
{
    /// <summary>
    /// Interaction logic for ShippingBatchAutoProcessPopupView.xaml
    /// </summary>
    public partial class ShippingBatchAutoProcessPopupView : UserControl, IShippingBatchAutoProcessPopupView
    {
        #region Constructors

        public ShippingBatchAutoProcessPopupView()
        {
            InitializeComponent();
        }

        #endregion

        #region IShippingBatchAutoProcessPopupView Members

        /// <summary>
        /// Plain auto-property with no change notification.
        /// </summary>
        public int DisplayIndex { get; set; }

        #endregion

        #region IView Members

        public IViewModel ViewModel
        {
            // The cast throws if DataContext holds an object that does not implement IViewModel.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }

        #endregion
    }
}
