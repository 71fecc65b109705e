/*
 * Turns the address book markup into a control and exposes its DataContext as the view model. A
 * view model assigned from outside becomes the binding source for the whole element tree.
 */
using PriraVik.Client.Infrastructure;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Databases.Views
{
    /// <summary>
    /// Interaction logic for AddressBookView
    /// </summary>
    public partial class AddressBookView : IAddressBookView
    {
        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public AddressBookView()
        {
            // Must run before anything touches named elements from the markup.
            this.InitializeComponent();
        }

        #endregion constructor

        #region IView Members

        public IViewModel ViewModel
        {
            get
            {
                // Throws InvalidCastException if DataContext was set to an object that is not an
                // IViewModel.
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
        /// A plain auto-property that this class never reads.
        /// </summary>
        public int DisplayIndex { get; set; }

        #endregion
    }
}
