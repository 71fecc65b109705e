/*
 * Code-behind for a WPF popup view: the constructor builds the markup, and ViewModel reads and
 * writes the DataContext, so assigning a view model also sets the source for every binding in the
 * markup.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Databases.Views
{
    /// <summary>
    /// Interaction logic for Account Popup View
    /// </summary>
    public partial class AccountPopupView : IAccountPopupView
    {
        #region constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public AccountPopupView()
        {
            // Creates the elements declared in the markup; bindings resolve against DataContext
            // only after this runs.
            this.InitializeComponent();
        }
        #endregion constructor

        #region IView Members
        public Client.Infrastructure.IViewModel ViewModel
        {
            get
            {
                // An explicit cast: a null DataContext comes back as null, and an object that does
                // not implement IViewModel throws InvalidCastException.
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
        /// Stored only; nothing in this class reads it.
        /// </summary>
        public int DisplayIndex { get; set; }

        #endregion
    }
}
