/*
 * WPF code-behind that loads its XAML layout and keeps its view model in DataContext, so bindings
 * in the markup resolve against it.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Databases.Views
{
    /// <summary>
    /// Interaction logic for SelectGroupAddressesPopupView.xaml
    /// </summary>
    public partial class SelectGroupAddressesPopupView : UserControl, ISelectGroupAddressesPopupView
    {
        #region IIView Members
        /// <summary>
        /// Plain backing field with no checks; it reads 0 until a caller sets it.
        /// </summary>
        int displayIndex;
        public int DisplayIndex
        {
            get { return displayIndex; }
            set { displayIndex = value; }
        }
        public IViewModel ViewModel
        {
            // An explicit cast, so a DataContext of another type throws, while null is returned as
            // null.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
        #endregion IIView Members

        public SelectGroupAddressesPopupView()
        {
            InitializeComponent();
        }
    }
}
