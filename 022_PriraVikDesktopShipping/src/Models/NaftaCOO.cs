/*
 * Holds the address, tax-number, producer-status and signatory details of a NAFTA certificate of
 * origin as a bindable model. Each property wraps a private field, and its setter stores the value
 * and then passes the property's own name to OnPropertyChanged from BaseModel. The constructor
 * sets every property, so no string starts as null and no object-valued property starts unset.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Desktop.Shipping.Models;
using System.ComponentModel;

namespace PriraVik.Desktop.Shipping.Models
{
    public class NaftaCOO : BaseModel
    {
        #region Variables
        string _ID;
        string _Contact;
        string _Company;
        string _Address1;
        string _Address2;
        string _City;
        Country _Country;
        State _State;
        string _Zip;
        string _EIN;
        NAFTAProducer _Producer;
        string _SignatoryCompany;
        string _SignatoryContact;
        string _SignatoryTitle;
        Telephone _SignatoryTelephone;
        Telephone _SignatoryFax;
        #endregion

        #region Properties
        /// <summary>
        /// The Description attributes give each address and tax property a readable label; the
        /// signatory properties further down have none.
        /// </summary>
        [Description("Address ID")]
        public string ID
        {
            get { return _ID; }
            // No setter checks for equality, so assigning the value already held still calls
            // OnPropertyChanged. The name string must match the property name exactly, or
            // listeners that match on the name will miss the change.
            set { _ID = value; OnPropertyChanged("ID"); }

        }
        [Description("Contact")]
        public string Contact
        {
            get { return _Contact; }
            set { _Contact = value; OnPropertyChanged("Contact"); }

        }
        [Description("Company")]
        public string Company
        {
            get { return _Company; }
            set { _Company = value; OnPropertyChanged("Company"); }

        }
        [Description("Address 1")]
        public string Address1
        {
            get { return _Address1; }
            set { _Address1 = value; OnPropertyChanged("Address1"); }

        }
        [Description("Address 2")]
        public string Address2
        {
            get { return _Address2; }
            set { _Address2 = value; OnPropertyChanged("Address2"); }

        }
        [Description("City")]
        public string City
        {
            get { return _City; }
            set { _City = value; OnPropertyChanged("City"); }

        }
        [Description("Country")]
        public Country Country
        {
            get { return _Country; }
            // Country and State are object references. Only assigning a new instance goes through
            // these setters; changing a member of the current Country or State never calls
            // OnPropertyChanged here.
            set { _Country = value; OnPropertyChanged("Country"); }

        }
        [Description("State Code")]
        public State State
        {
            get { return _State; }
            set { _State = value; OnPropertyChanged("State"); }

        }
        [Description("Postal Code")]
        public string Zip
        {
            get { return _Zip; }
            set { _Zip = value; OnPropertyChanged("Zip"); }

        }
        [Description("Employer Identification Number")]
        public string EIN
        {
            get { return _EIN; }
            set { _EIN = value; OnPropertyChanged("EIN"); }

        }
        [Description("NAFTA Producer")]
        public NAFTAProducer Producer
        {
            get { return _Producer; }
            set { _Producer = value; OnPropertyChanged("Producer"); }

        }
        /// <summary>
        /// The signatory properties describe the person who signs the certificate, kept apart from
        /// the contact and address above.
        /// </summary>
        public string SignatoryCompany
        {
            get { return _SignatoryCompany; }
            set { _SignatoryCompany = value; OnPropertyChanged("SignatoryCompany"); }

        }
        public string SignatoryContact
        {
            get { return _SignatoryContact; }
            set { _SignatoryContact = value; OnPropertyChanged("SignatoryContact"); }

        }
        public string SignatoryTitle
        {
            get { return _SignatoryTitle; }
            set { _SignatoryTitle = value; OnPropertyChanged("SignatoryTitle"); }

        }
        public Telephone SignatoryTelephone
        {
            get { return _SignatoryTelephone; }
            // Like Country, replacing the Telephone calls OnPropertyChanged, but editing the
            // existing instance does not.
            set { _SignatoryTelephone = value; OnPropertyChanged("SignatoryTelephone"); }

        }
        public Telephone SignatoryFax
        {
            get { return _SignatoryFax; }
            set { _SignatoryFax = value; OnPropertyChanged("SignatoryFax"); }

        }
        #endregion // End Properties

        #region Constructor
        /// <summary>
        /// Values are assigned through the properties rather than the fields, so every one of these
        /// lines also calls OnPropertyChanged while the object is being built.
        /// </summary>
        public NaftaCOO()
        {
            ID = "";
            Contact = "";
            Company = "";
            Address1 = "";
            Address2 = "";
            City = "";
            Country = new Country();
            State = new State();
            Zip = "";
            EIN = "";
            // A new certificate starts with no producer status chosen.
            Producer = NAFTAProducer.NONE;
            SignatoryCompany = "";
            SignatoryContact = "";
            SignatoryTitle = "";
            // Telephone and fax each get their own new instance, so editing one number never
            // changes the other.
            SignatoryTelephone = new Telephone();
            SignatoryFax = new Telephone();
        }
        #endregion
    }
}
