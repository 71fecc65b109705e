/*
 * Extends AddressLite with the fields a rate lookup needs for the destination: country, zip,
 * account number and a residential flag. The constructor runs the base constructor first, then
 * sets the flag to false and the three strings to empty through the notifying setters.
 */
using PriraVik.BusinessObjects;
using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Models
{
    /// <summary>
    /// Recipient Address
    /// </summary>
    public class RecipientLite : AddressLite
    {
        /// <summary>
        /// Country and Zip carry [RequiredField] but begin as empty strings. AccountNumber is
        /// marked NOTIMPORTABLE instead.
        /// </summary>
        private string _Country;
        private string _Zip;
        private string _AccountNumber;
        private bool _IsResidential;

        public RecipientLite() : base()
        {
            IsResidential = false;
            AccountNumber = string.Empty;
            Country = string.Empty;
            Zip = string.Empty;
        }

        /// <summary>
        /// Country indicates a country value.
        /// </summary>
        [RequiredField]
        public string Country
        {
            get { return this._Country; }
            set
            {
                this._Country = value;
                OnPropertyChanged(nameof(Country));
            }
        }

        /// <summary>
        /// Zip indicates the Zip / Postal Code
        /// </summary>
        [RequiredField]
        public string Zip
        {
            get { return this._Zip; }
            set
            {
                this._Zip = value;
                OnPropertyChanged(nameof(Zip));
            }
        }

        /// <summary>
        /// Account number to be used for the query
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public string AccountNumber
        {
            get { return this._AccountNumber; }
            set
            {
                this._AccountNumber = value;
                OnPropertyChanged(nameof(AccountNumber));
            }
        }

        /// <summary>
        /// Get / Set Residential Flag
        /// </summary>
        [Description("Residential Flag")]
        public bool IsResidential
        {
            // IsResidential starts false, so a recipient is non-residential unless a caller sets
            // it.
            get { return this._IsResidential; }
            set
            {
                this._IsResidential = value;
                OnPropertyChanged(nameof(IsResidential));
            }
        }
    }
}
