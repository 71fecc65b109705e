using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// Interaction logic for CheckObjectValuesLogicView.xaml
    /// </summary>
    public partial class CheckObjectValuesLogicView : UserControl, ICheckObjectValuesLogicView
    {
        public CheckObjectValuesLogicView()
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
                // This throws InvalidCastException for a non-IViewModel context. An unset
                // DataContext yields the parent's inherited value or null.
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
