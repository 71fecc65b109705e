/*
 * Code-behind for a WPF user control that builds itself from its XAML markup and exposes its
 * DataContext as the view model.
 */
using System.Windows;
using System.Windows.Controls;

using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.GUI.Views
{
    /// <summary>
    /// Interaction logic for EditAddressPopup
    /// </summary>
    public partial class EditAddressPopupView : UserControl, IEditAddressPopupView
    {
        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public EditAddressPopupView()
        {
            // View Initialization
            InitializeComponent();
        }
        #endregion

        #region IView Members

        /// <summary>
        /// A plain stored value that starts at 0 until a caller assigns one. Nothing in this class
        /// reads it.
        /// </summary>
        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            // WPF passes DataContext down to child elements that set none of their own, so this
            // one assignment rebinds the whole popup to the new view model.
            set { DataContext = value; }
        }

        #endregion

    }
}
