/*
 * Code-behind for the billing address popup, which loads its markup and passes the view model
 * straight through to DataContext. Bindings in the popup resolve against whatever view model is
 * assigned.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Databases.Views
{
    /// <summary>
    /// Interaction logic for BillingAddressPopupView
    /// </summary>
    public partial class BillingAddressPopupView : IBillingAddressPopupView
    {
        #region constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public BillingAddressPopupView()
        {
            // Builds the markup's element tree; fields for named elements are null until this
            // runs.
            this.InitializeComponent();
        }
        #endregion constructor

        #region IView Members
        public IViewModel ViewModel
        {
            get
            {
                // Returns null when no DataContext is set.
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
        #endregion IView Members

        #region IPopupContentView Members

        /// <summary>
        /// Held only so callers can read it back.
        /// </summary>
        public int DisplayIndex { get; set; }

        #endregion
    }
}
