using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Link.ActionEvents.IO.Views
{
    /// <summary>
    /// Interaction logic for CheckFileSizePopupView.
    /// </summary>
    public partial class CheckFileSizePopupView : UserControl, ICheckFileSizePopupView
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public CheckFileSizePopupView()
        {
            // This must run before the named elements from the markup are used.
            InitializeComponent();
        }

        /// <summary>
        /// Holds the display index of the item.
        /// </summary>
        private int _DisplayIndex;
        /// <summary>
        /// Holds the display index of the execution.
        /// </summary>
        public int DisplayIndex 
        { 
            get
            {
                return this._DisplayIndex;
            }
            set
            {
                // The index is only stored, and no change notice is raised when it changes.
                this._DisplayIndex = value;
            } 
        }

        /// <summary>
        /// Gets or sets the view model bound to this view.
        /// </summary>
        public IViewModel ViewModel
        {
            set
            {
                // The view model becomes the DataContext, which every binding in the markup
                // resolves against.
                this.DataContext = value;
            }
            get
            {
                // The cast fails for a DataContext that is not an IViewModel. A null DataContext
                // yields null.
                return (IViewModel)this.DataContext;
            }
        }
    }
}
