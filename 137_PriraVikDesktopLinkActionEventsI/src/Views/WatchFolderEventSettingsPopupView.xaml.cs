using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Link.ActionEvents.IO.Views
{
    /// <summary>
    /// Interaction logic for WatchFolderEventSettingsPopupView.
    /// </summary>
    public partial class WatchFolderEventSettingsPopupView : UserControl, IWatchFolderEventSettingsPopupView
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public WatchFolderEventSettingsPopupView()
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
                // The index is only stored, and no change notice tells bindings it changed.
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
                // The view model becomes the DataContext, which is the source for every binding in
                // the markup.
                this.DataContext = value;
            }
            get
            {
                // The cast throws if DataContext is not an IViewModel and returns null when it is
                // empty.
                return (IViewModel)this.DataContext;
            }
        }
    }
}
