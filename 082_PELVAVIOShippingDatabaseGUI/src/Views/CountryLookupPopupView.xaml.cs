/*
 * Code-behind for the country lookup popup. It meets ICountryLookupPopupView with a plain display
 * index and a ViewModel that is simply the control's DataContext.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Interactivity;
using System.Windows;

namespace PELVAVIO.Shipping.Database.GUI.Views
{
    /// <summary>
    /// Interaction logic for CountryLookupPopupView.xaml
    /// </summary>
    public partial class CountryLookupPopupView : UserControl, ICountryLookupPopupView
    {
        public CountryLookupPopupView()
        {
            InitializeComponent();
        }

        #region ICountryLookupPopupView

        public int DisplayIndex
        {
            get;
            set;
        }

        #endregion ICountryLookupPopupView

        #region IView implementation
        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <value>The view model.</value>
        public IViewModel ViewModel
        {
            // The explicit cast throws InvalidCastException if DataContext holds something other
            // than an IViewModel; a null passes through.
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }

        #endregion IView implementation

    }
}
