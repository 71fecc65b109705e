/*
 * Code-behind for the countries view. It loads the markup and makes its DataContext readable and
 * writable as an IViewModel, so the assigned view model drives the bindings of the whole view.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Databases.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Databases.Views
{
    /// <summary>
    /// Interaction logic for CountriesView  
    /// </summary>
    
    public partial class CountriesView : ICountriesView
    {

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CountriesView()
        {
            // Builds the element tree before any DataContext is assigned.
            this.InitializeComponent();
        }
        #endregion
        #region IView Members
        public Client.Infrastructure.IViewModel ViewModel
        {
            get
            {
                // An explicit cast, so a DataContext that is not an IViewModel throws instead of
                // returning null.
                return (Client.Infrastructure.IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
        #endregion IView Members

        #region IPopupContentView Members

        /// <summary>
        /// Only kept for callers; this class does not use it.
        /// </summary>
        public int DisplayIndex { get; set; }

        #endregion
    }
}
