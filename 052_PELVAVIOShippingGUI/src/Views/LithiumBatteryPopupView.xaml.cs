using System.Windows;
using System.Windows.Controls;

using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.GUI.Views
{
    /// <summary>
    /// Interaction logic for LithiumBatteryPopup
    /// </summary>
    public partial class LithiumBatteryPopupView : UserControl, ILithiumBatteryPopupView
    {
        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public LithiumBatteryPopupView()
        {
            // View Initialization
            InitializeComponent();
        }
        #endregion

        #region IView Members

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // The cast throws if DataContext was set directly to an object that is not an
            // IViewModel.
            get { return (IViewModel)DataContext; }
            // The view's bindings read the view model through DataContext.
            set { DataContext = value; }
        }

        #endregion
    }
}
