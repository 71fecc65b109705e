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
    /// Interaction logic for InsurancePopup
    /// </summary>
    public partial class InsurancePopupView : UserControl, IInsurancePopupView
    {
        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public InsurancePopupView()
        {
            // View Initialization
            InitializeComponent();
        }
        #endregion

        #region IView Members

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // The getter fails with InvalidCastException if DataContext holds an object that does
            // not implement IViewModel. A null DataContext returns null.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }

        #endregion
    }
}
