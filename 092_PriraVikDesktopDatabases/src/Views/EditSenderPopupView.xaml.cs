/*
 * Code-behind for the edit sender popup. It loads the markup, and ViewModel acts as a typed view
 * of DataContext, so a view model set here becomes the binding source for the popup.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Databases.Views
{
    /// <summary>
    /// Interaction logic for EditSenderPopupView
    /// </summary>
    public partial class EditSenderPopupView : IEditSenderPopupView
    {
        #region constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public EditSenderPopupView()
        {
            // Builds the popup's elements from the markup.
            this.InitializeComponent();
        }
        #endregion constructor

        #region IView Members
        public Client.Infrastructure.IViewModel ViewModel
        {
            get
            {
                // A DataContext of another type makes this cast throw.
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
        /// Accepts any value, including negatives.
        /// </summary>
        public int DisplayIndex { get; set; }

        #endregion
    }
}
