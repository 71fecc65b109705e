/*
 * Code-behind for the country lookup popup. It builds the popup from its markup and stores the
 * view model in DataContext, from which all bindings in the popup take their values.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Databases.Views
{
    /// <summary>
    /// Interaction logic for CountryLookupPopupView
    /// </summary>
    public partial class CountryLookupPopupView : ICountryLookupPopupView
    {
        #region constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CountryLookupPopupView()
        {
            // Required before the popup's named elements can be used.
            this.InitializeComponent();
        }
        #endregion constructor

        #region IView Members
        public Client.Infrastructure.IViewModel ViewModel
        {
            get
            {
                // Throws InvalidCastException on a non-IViewModel DataContext and returns null
                // when none is set.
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
        /// Not read anywhere in this class.
        /// </summary>
        public int DisplayIndex { get; set; }

        #endregion

    }
}
