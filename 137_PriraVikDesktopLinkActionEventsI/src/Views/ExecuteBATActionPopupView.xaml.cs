using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Link.ActionEvents.IO.Views
{
    /// <summary>
    /// Interaction logic for ExecuteBATActionPopupView.xaml
    /// </summary>
    public partial class ExecuteBATActionPopupView : UserControl, IExecuteBATActionPopupView
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ExecuteBATActionPopupView()
        {
            // This must run before the named elements declared in the markup are used.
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
                // The index is only stored, with no change notice, so bindings do not see updates.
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
                // The view model becomes the DataContext that the markup's bindings read from.
                this.DataContext = value;
            }
            get
            {
                // The cast throws for a DataContext that is not an IViewModel and returns null for
                // an empty one.
                return (IViewModel)this.DataContext;
            }
        }
    }
}
