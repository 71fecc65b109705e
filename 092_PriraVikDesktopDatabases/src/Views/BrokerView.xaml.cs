/*
 * Code-behind for the broker view. It builds the markup, and its ViewModel property is a typed
 * wrapper over DataContext, so setting either one changes what the markup binds to.
 */
using PriraVik.Client.Infrastructure;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Databases.Views
{
    /// <summary>
    /// Interaction logic for Broker View
    /// </summary>
    public partial class BrokerView : IBrokerView
    {
        #region constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public BrokerView()
        {
            // Loads the markup the rest of the class depends on.
            this.InitializeComponent();
        }
        #endregion constructor

        #region IView Members
        public Client.Infrastructure.IViewModel ViewModel
        {
            get
            {
                // Fails with InvalidCastException if a non-IViewModel object was placed in
                // DataContext.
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
        /// Stored as given, with no range check.
        /// </summary>
        public int DisplayIndex { get; set; }

        #endregion
    }
}
