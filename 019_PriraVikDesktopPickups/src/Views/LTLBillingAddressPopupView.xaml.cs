using System.Windows;
using System.Windows.Controls;
using ILTLBillingAddressPopupView = PriraVik.Desktop.Pickups.Interfaces.ILTLBillingAddressPopupView;

namespace PriraVik.Desktop.Pickups.Views
{
    /// <summary>
    /// Interaction logic for LTLBillingAddressPopupView.xaml
    /// </summary>
    public partial class LTLBillingAddressPopupView : UserControl, ILTLBillingAddressPopupView
    {
        #region Constructor/Destructor

        /// <summary>
        /// Initializes a new instance of the LTLBillingAddressPopupView class
        /// </summary>
        public LTLBillingAddressPopupView()
        {
            // Must run first, since it builds the named controls declared in the XAML.
            this.InitializeComponent();
        }

        #endregion
        
        #region IView - Methods and Properties
        
        /// <summary>
        /// Gets or sets the Display Index for this view in its region
        /// </summary>
        /// <value>The display index for this view.</value>
        public int DisplayIndex { get; set; }

        /// <summary>
        /// Gets or sets the Associated ViewModel for this view.
        /// This view is associated with a single view model option set
        /// </summary>
        /// <value>The view model for this view.</value>
        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            get
            {
                // The explicit cast throws InvalidCastException if DataContext was set directly to
                // something that is not an IViewModel. A null DataContext returns null.
                return (PriraVik.Client.Infrastructure.IViewModel)this.DataContext;
            }

            set
            {
                // The view model lives only in DataContext, so child controls inherit it as their
                // binding source.
                this.DataContext = value;
            }
        }
        #endregion

    }
}
