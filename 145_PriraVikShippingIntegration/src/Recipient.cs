/*
 * Holds a shipment recipient's contact, address, phone, location number, tax ID and residential
 * flag as plain get/set properties over private fields. The constructor sets every string to empty
 * except Country, which starts as "US". It also leaves Residential false and creates a new TaxID,
 * so no property reads null until a caller assigns null.
 */
using PriraVik.BusinessObjects.Shipping;


namespace PriraVik.Shipping.Integration
{
    public class Recipient
    {
        /// <summary>
        /// Backing fields for the properties below; the constructor sets each one.
        /// </summary>
        private string _ContactName;
        private string _CompanyName;
        private string _Address1;
        private string _Address2;
        private string _PostalCode;
        private string _City;
        private bool _Residential;
        private string _PhoneNumber;
        private string _LocationNumber;
        private TaxID _TaxID;
        private string _Country;
        private string _State;

        public string ContactName
        {
            get { return _ContactName; }
            set { _ContactName = value; }
        }
        public string CompanyName
        {
            get { return _CompanyName; }
            set { _CompanyName = value; }
        }
        public string Address1
        {
            get { return _Address1; }
            set { _Address1 = value; }
        }
        public string Address2
        {
            get { return _Address2; }
            set { _Address2 = value; }
        }
        public string PostalCode
        {
            get { return _PostalCode; }
            set { _PostalCode = value; }
        }
        public string City
        {
            get { return _City; }
            set { _City = value; }
        }
        public bool Residential
        {
            get { return _Residential; }
            set { _Residential = value; }
        }
        public string PhoneNumber
        {
            get { return _PhoneNumber; }
            set { _PhoneNumber = value; }
        }
        public string LocationNumber
        {
            get { return _LocationNumber; }
            set { _LocationNumber = value; }
        }
        public TaxID TaxID
        {
            get { return _TaxID; }
            set { _TaxID = value; }
        }
        /// <summary>
        /// Like every setter here, Country stores any value as given, with no validation or case
        /// change.
        /// </summary>
        public string Country
        {
            get 
            {
                return _Country; 
            }
            set 
            { 
                _Country = value;
            }
        }
        public string State
        {
            get { return _State; }
            set { _State = value; }
        }

        public Recipient()
        {
            _Address1 = "";
            _Address2 = "";
            _City = "";
            _CompanyName = "";
            _ContactName = "";
            // This is the only string that does not default to empty. A default recipient
            // therefore has a country but no state, city or postal code.
            _Country = "US";
            _LocationNumber = "";
            _PhoneNumber = "";
            _PostalCode = "";
            _Residential = false;
            _State = "";
            _TaxID = new TaxID();


        }
        
    }
}
