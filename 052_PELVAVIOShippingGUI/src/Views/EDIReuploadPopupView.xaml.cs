/*
 * Code-behind for a WPF user control: it builds the control from its XAML markup and exposes the
 * control's DataContext as the view model that its view interface requires.
 */
using System.Windows;
using System.Windows.Controls;

using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.GUI.Views
{
    /// <summary>
    /// Interaction logic for EDIReuploadPopup
    /// </summary>
    public partial class EDIReuploadPopupView : UserControl, IEDIReuploadPopupView
    {
        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public EDIReuploadPopupView()
        {
            // View Initialization
            InitializeComponent();
        }
        #endregion

        #region IView Members

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // The getter uses an explicit cast. A null DataContext returns null, but any object
            // that does not implement IViewModel throws InvalidCastException.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }

        #endregion
    }
}
