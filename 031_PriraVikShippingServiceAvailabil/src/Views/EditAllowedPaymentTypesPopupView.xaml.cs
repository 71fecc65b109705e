/*
 * Code-behind with no logic of its own: the constructor builds the markup, and the view model is
 * read from and written to DataContext.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.Views
{
    /// <summary>
    /// Interaction logic for EditAllowedPaymentTypesPopupView.xaml
    /// </summary>
    public partial class EditAllowedPaymentTypesPopupView : UserControl, IEditAllowedPaymentTypesPopupView
    {
        public EditAllowedPaymentTypesPopupView()
        {
            InitializeComponent();
        }

        #region IView Members

        /// <summary>
        /// Stored as given with no checks, starting at 0.
        /// </summary>
        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
        #endregion
        
    }
}
