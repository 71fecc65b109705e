using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// Interaction logic for BeforeObjectSentToScreenActionPopupView.xaml
    /// </summary>
    public partial class BeforeObjectSentToScreenActionPopupView : UserControl, IBeforeObjectSentToScreenActionPopupView
    {
        public BeforeObjectSentToScreenActionPopupView()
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
                // This is a direct cast that throws InvalidCastException for a non-IViewModel
                // context. An unset DataContext gives the inherited parent value or null.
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
