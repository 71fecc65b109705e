using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Models
{
    /// <summary>
    /// Class to store Sender Address details
    /// </summary>
    public class SenderLite : AddressLite
    {
        private string _Country;
        private string _Zip;
        private string _AccountNumber;
        private string _USPSMailerID;

        /// <summary>
        /// The inherited State and City are emptied here too, unlike RecipientLite, so every sender
        /// field starts as an empty string.
        /// </summary>
        public SenderLite()
        {
            USPSMailerID = string.Empty;
            Country = string.Empty;
            State = string.Empty;
            City = string.Empty;
            Zip = string.Empty;
            AccountNumber = string.Empty;
        }

        /// <summary>
        /// Country indicates a country value.
        /// </summary>
        [Description("Country")]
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
        [Description("Zip")]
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
        /// Account Number for the Sender
        /// </summary>
        [Description("Account Number")]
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
        /// USPS Mailer ID. Kept in string format; don't convert to Int
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public string USPSMailerID
        {
            get { return this._USPSMailerID; }
            set
            {
                this._USPSMailerID = value;
                OnPropertyChanged(nameof(USPSMailerID));
            }
        }
    }
}
