/*
 * Code-behind for the FSMCafe view. The constructor builds the markup, and ViewModel stores its
 * value in DataContext, which makes that view model the source for every binding in the view.
 */
using PriraVik.Client.Infrastructure;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Databases.Views
{
    /// <summary>
    /// Interaction logic for FSMCafeView
    /// </summary>
    public partial class FSMCafeView : IFSMCafeView
    {
        #region constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public FSMCafeView()
        {
            // Must run first so named elements and bindings exist.
            this.InitializeComponent();
        }
        #endregion constructor

        #region IView Members
        public Client.Infrastructure.IViewModel ViewModel
        {
            get
            {
                // Yields null for an empty DataContext and throws for one of the wrong type.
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
        /// Plain storage with no checks and no readers in this class.
        /// </summary>
        public int DisplayIndex { get; set; }

        #endregion
    }
}
