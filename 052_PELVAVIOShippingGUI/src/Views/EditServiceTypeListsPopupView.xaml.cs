/*
 * Code-behind for a WPF user control that builds itself from its XAML markup and exposes its
 * DataContext as its view model.
 */
using System.Windows;
using System.Windows.Controls;

using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.GUI.Views
{
    /// <summary>
    /// Interaction logic for EditServiceTypeListsPopup
    /// </summary>
    public partial class EditServiceTypeListsPopupView : UserControl, IEditServiceTypeListsPopupView
    {
        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public EditServiceTypeListsPopupView()
        {
            // View Initialization
            InitializeComponent();
        }
        #endregion

        #region IView Members

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // Cast rather than "as": a DataContext of a type that does not implement IViewModel
            // throws here, while null passes through as null.
            get { return (IViewModel)DataContext; }
            // The getter reads back the DataContext that is stored here, so setting and then
            // getting returns the same object.
            set { DataContext = value; }
        }

        #endregion
    }
}
