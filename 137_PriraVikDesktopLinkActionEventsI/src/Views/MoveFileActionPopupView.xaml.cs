using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Link.ActionEvents.IO.Views
{
    /// <summary>
    /// Interaction logic for MoveFileActionPopupView.xaml
    /// </summary>
    public partial class MoveFileActionPopupView : UserControl, IMoveFileActionPopupView
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public MoveFileActionPopupView()
        {
            // This must run before any named element from the markup is touched.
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
                // The view model becomes the DataContext, which all bindings in the markup use as
                // their source.
                this.DataContext = value;
            }
            get
            {
                // The cast throws when DataContext is another type and returns null when nothing
                // is set.
                return (IViewModel)this.DataContext;
            }
        }
    }
}
