/*
 * Code-behind for the commodity view. The constructor builds its markup, and ViewModel maps
 * straight onto DataContext, so the assigned view model supplies every binding in the view.
 */
using PriraVik.Client.Infrastructure;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Databases.Views
{
    /// <summary>
    /// Interaction logic for CommodityView
    /// </summary>
    public partial class CommodityView : ICommodityView
    {
        #region constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CommodityView()
        {
            // Named elements and bindings from the markup exist only after this call.
            this.InitializeComponent();
        }
        #endregion constructor

        #region IView Members
        public Client.Infrastructure.IViewModel ViewModel
        {
            get
            {
                // A null DataContext gives null; any other non-IViewModel object throws
                // InvalidCastException.
                return (Client.Infrastructure.IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
        #endregion IView Members

        #region IPopupContentView Members

        /// <summary>
        /// Auto-property with no validation.
        /// </summary>
        public int DisplayIndex { get; set; }

        #endregion


    }
}
