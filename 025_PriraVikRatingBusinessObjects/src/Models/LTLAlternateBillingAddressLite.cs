/*
 * Extends LTLAddressLite with a company name and first address line for an alternate billing
 * party. Both new properties notify listeners on every set and carry the same NOTIMPORTABLE
 * description as the base address fields.
 */
using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Models
{
    /// <summary>
    /// Alternate Address for LTL Request
    /// </summary>
    public class LTLAlternateBillingAddressLite : LTLAddressLite
    {
        #region Private Variables

        private string _CompanyName;
        private string _Address1;

        #endregion Private Variables

        /// <summary>
        /// Default c'tor
        /// </summary>
        public LTLAlternateBillingAddressLite()
        {
            // Re-assigns base fields that the LTLAddressLite constructor has already emptied, then
            // empties the two new ones. Every assignment raises a notification, so a new object
            // has fired each of these at least once.
            Country = string.Empty;
            State = string.Empty;
            City = string.Empty;
            Zip = string.Empty;
            CompanyName = string.Empty;
            Address1 = string.Empty;
            AccountNumber = string.Empty;
        }

        #region Public Properties

        /// <summary>
        /// Company Name to be used for the query
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public string CompanyName
        {
            get { return _CompanyName; }
            set
            {
                _CompanyName = value;
                OnPropertyChanged(nameof(CompanyName));
            }
        }

        [Description("NOTIMPORTABLE")]
        public string Address1
        {
            get { return _Address1; }
            set
            {
                _Address1 = value;
                OnPropertyChanged(nameof(Address1));
            }
        }

        #endregion Public Properties
    }
}
