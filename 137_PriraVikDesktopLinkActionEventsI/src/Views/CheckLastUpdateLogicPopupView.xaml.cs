using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Link.ActionEvents.IO.Views
{
    /// <summary>
    /// Interaction logic for CheckLastUpdateLogicPopupView.
    /// </summary>
    public partial class CheckLastUpdateLogicPopupView : UserControl, ICheckLastUpdateLogicPopupView
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public CheckLastUpdateLogicPopupView()
        {
            // This must run before any named element from the markup is used.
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
                // The index is only stored, and no change notice is raised, so bindings keep the
                // old value.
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
                // The view model becomes the DataContext, so all bindings in the markup resolve
                // against it.
                this.DataContext = value;
            }
            get
            {
                // The cast throws when DataContext holds another type and yields null when it
                // holds nothing.
                return (IViewModel)this.DataContext;
            }
        }

        private void ComboBox_Selected(object sender, RoutedEventArgs e)
        {
            
        }
    }
}
