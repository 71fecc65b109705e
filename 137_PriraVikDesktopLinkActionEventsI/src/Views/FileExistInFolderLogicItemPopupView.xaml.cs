using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Link.ActionEvents.IO.Views
{
    /// <summary>
    /// Interaction logic for FileExistInFolderLogicItemPopupView.
    /// </summary>
    public partial class FileExistInFolderLogicItemPopupView : UserControl, IFileExistInFolderLogicItemPopupView
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public FileExistInFolderLogicItemPopupView()
        {
            // This must run before anything touches the named elements declared in the markup.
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
                // The index is only stored, with no change notice, so bound elements will not see
                // later changes.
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
                // Whatever is set becomes the binding source for the markup.
                this.DataContext = value;
            }
            get
            {
                // This throws if DataContext holds something other than an IViewModel, and returns
                // null when it is empty.
                return (IViewModel)this.DataContext;
            }
        }
    }
}
