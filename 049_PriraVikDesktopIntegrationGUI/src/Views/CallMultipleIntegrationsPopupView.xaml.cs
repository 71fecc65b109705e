using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// Interaction logic for CallMultipleIntegrationsPopupView.xaml
    /// </summary>
    public partial class CallMultipleIntegrationsPopupView : UserControl, ICallMultipleIntegrationsPopupView
    {
        public CallMultipleIntegrationsPopupView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets or returns the DataContext, which is the ViewModel associated with this view.
        /// </summary>
        public IViewModel ViewModel
        {
            get
            {   // Return the DataContext object as an IViewModel
                // This throws InvalidCastException if DataContext is not an IViewModel. When unset
                // locally, the parent's inherited DataContext or null is returned.
                return (IViewModel)DataContext;
            }
            set
            {   // Set the given IViewModel as the DataContext object
                DataContext = value;
            }
        }

        /// <summary>
        /// DisplayIndex is only stored by this view. Nothing in this class reads it.
        /// </summary>
        public int DisplayIndex { get; set; }
    }
}
