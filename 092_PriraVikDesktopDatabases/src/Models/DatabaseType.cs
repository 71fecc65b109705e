/*
 * Defines bindable models for the databases screen. DatabaseType holds a database entry's type,
 * name and numeric ID, and computes a display label from them. AddressItem holds one
 * address-contact row made of string, bool and e-mail enum fields. Both derive from BaseObject,
 * whose OnPropertyChanged raises PropertyChanged. Every property setter in the file stores its
 * value and then calls OnPropertyChanged with the property's own name, so bound controls and
 * observable collections see the change. Both constructors assign their defaults through those
 * same setters.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Desktop.Databases.Models
{
    #region Database Type Model
    /// <summary>
    /// Class to model Data Service > Databases > "Address Contacts" Database
    /// </summary>
    public class DatabaseType : BaseObject
    {

        /// <summary>
        /// Backing field for SelectedType. DisplayName reads this field directly rather than the
        /// property, so both always agree.
        /// </summary>
        private DatabaseTypes _addressType;

        /// <summary>
        /// Backing field for ID; the constructor sets it to -1 rather than leaving the int default
        /// of 0.
        /// </summary>
        private int _id;
        private string _name;

        /// <summary>
        /// Bound to "Database Type"
        /// </summary>
        public DatabaseTypes SelectedType
        {
            get
            {
                return _addressType;
            }
            set
            {
                // The value is stored before any notification is raised, so a listener that reads
                // SelectedType or DisplayName during the event already sees the new type.
                _addressType = value;

                OnPropertyChanged("SelectedType");
                // DisplayName has no setter and is derived from _addressType, so nothing else
                // would tell bindings it changed. Raising it here is what refreshes the shown
                // label when the type changes.
                OnPropertyChanged("DisplayName");
            }
        }

        /// <summary>
        /// Bound to "Name"
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // Stored without trimming or null checks; a null Name is accepted and later shows
                // as empty text inside DisplayName.
                _name = value;

                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Straightforward Identifier
        /// </summary>
        public int ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;

                OnPropertyChanged("ID");
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DatabaseType()
        {
            // Defaults are assigned through the setters, so each raises PropertyChanged. No
            // handler can be attached before the constructor returns, so OnPropertyChanged finds
            // PropertyChanged null and nothing is sent.
            Name = "Default";
            ID = -1;
            // Setting the type last also raises DisplayName, which becomes "Global" for a new
            // instance.
            SelectedType = DatabaseTypes.Global;
        }

        /// <summary>
        /// Computed Property to Display the Database For User
        /// </summary>
        public string DisplayName
        {
            get
            {
                // Two types get fixed labels and ignore Name. Global gives "Global" and
                // GlobalUserGroup gives "User, Groups, Global". Any other value gives the enum's
                // ToString, a colon and Name. For example, a type whose member name is T with Name
                // "Sales" gives "T: Sales". A value with no defined member prints its number
                // instead.
                if (_addressType == DatabaseTypes.Global)
                    return "Global";

                else if (_addressType == DatabaseTypes.GlobalUserGroup)
                    return "User, Groups, Global";

                else
                    return $"{_addressType.ToString()}: {Name}";
            }
        }
    }
    #endregion

    #region Address Model
    /// <summary>
    /// Class to model Data Service > Databases > "Address Contacts" Datagrid
    /// </summary>
    public class AddressItem : BaseObject
    {
        #region Fields
        /// <summary>
        /// Each field backs exactly one public property below. Clear gives every string field ""
        /// (Country gets "US"), so none is null on a new item.
        /// </summary>
        private string _ID;
        private string _PostalCode;
        private string _Country;
        private string _State;
        private string _City;
        private string _Contact;
        private string _Company;
        private string _Address1;
        private string _Address2;
        /// <summary>
        /// Booleans for the Residential, VerificationCompleted and ShipperRecipientRelated check
        /// boxes; Clear resets all three to false.
        /// </summary>
        private bool _Residential;
        private string _AccountNumber;
        private string _PhoneNumber;
        private string _FaxNumber;
        private string _PhoneNumberExtension;
        private string _LocationNumber;
        private string _EmailAddress;
        private string _DutiesAndTaxesAccountNumber;
        private string _TaxID;
        private string _BrokerID;
        private string _OtherEmailAddress1;
        private string _OtherEmailAddress2;
        private string _ThirdPartyAccountNumber;

        /// <summary>
        /// Each e-mail address (main, alt 1 and alt 2) has its own language and format pair. Clear
        /// defaults each pair to English and Text.
        /// </summary>
        private PriraVik.BusinessObjects.Enums.EmailLanguage _EmailAddressLanguage;
        private PriraVik.BusinessObjects.Enums.EmailFormat _EmailAddressFormat;

        private PriraVik.BusinessObjects.Enums.EmailLanguage _OtherEmailAddress1Language;
        private PriraVik.BusinessObjects.Enums.EmailFormat _OtherEmailAddress1Format;

        private PriraVik.BusinessObjects.Enums.EmailLanguage _OtherEmailAddress2Language;
        private PriraVik.BusinessObjects.Enums.EmailFormat _OtherEmailAddress2Format;

        private bool _VerificationCompleted;
        private bool _ShipperRecipientRelated;
        #endregion

        /// <summary>
        /// Bound to 'Third Party Account Number'
        /// </summary>
        public string ThirdPartyAccountNumber
        {
            get
            {
                return _ThirdPartyAccountNumber;
            }
            set
            {
                // Like every setter in this class, it assigns first and notifies second, with no
                // comparison to the old value. Setting an equal value still raises
                // PropertyChanged.
                _ThirdPartyAccountNumber = value;
                OnPropertyChanged("ThirdPartyAccountNumber");
            }
        }

        /// <summary>
        /// Bound to 'Tax ID'
        /// </summary>
        public string TaxID
        {
            get
            {
                return _TaxID;
            }
            set
            {
                _TaxID = value;

                OnPropertyChanged("TaxID");
            }
        }

        /// <summary>
        /// Bound to 'Broker ID'
        /// </summary>
        public string BrokerID
        {
            get
            {
                return _BrokerID;
            }
            set
            {
                _BrokerID = value;

                OnPropertyChanged("BrokerID");
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public AddressItem()
        {
            // A new item starts in the state Clear defines, not in the CLR defaults (null strings,
            // first enum member). Bindings therefore never see a null string from a freshly built
            // item.
            Clear();
        }

        /// <summary>
        /// Clears the Address to its Default State
        /// </summary>
        private void Clear()
        {
            // Null Everything
            ID = "";
            Contact = "";
            Company = "";
            Address1 = "";
            Address2 = "";
            City = "";
            State = "";
            PostalCode = "";
            // The only string field that is not reset to empty; a fresh address is given the
            // country value "US".
            Country = "US";

            // Residential, like the other flags, is reset explicitly even though false is already
            // the field's default. Going through the setter keeps every reset uniform.
            Residential = false;
            AccountNumber = "";

            PhoneNumber = "";
            FaxNumber = "";
            PhoneNumberExtension = "";
            LocationNumber = "";
            EmailAddress = "";

            // The main e-mail address gets the same language and format defaults as the two
            // alternate addresses below.
            EmailAddressLanguage = PriraVik.BusinessObjects.Enums.EmailLanguage.English;
            EmailAddressFormat = PriraVik.BusinessObjects.Enums.EmailFormat.Text;

            DutiesAndTaxesAccountNumber = "";

            OtherEmailAddress1 = "";
            OtherEmailAddress1Language = PriraVik.BusinessObjects.Enums.EmailLanguage.English;
            OtherEmailAddress1Format = PriraVik.BusinessObjects.Enums.EmailFormat.Text;

            // These two flags are reset between the alt 1 and alt 2 e-mail groups. The order of
            // assignments in Clear has no effect on the result, because each setter touches only
            // its own field.
            VerificationCompleted = false;
            ShipperRecipientRelated = false;

            OtherEmailAddress2 = "";
            // For the second alternate address, format is assigned before language, the reverse of
            // the alt 1 group. Each call only sets its own field and raises its own name.
            OtherEmailAddress2Format = PriraVik.BusinessObjects.Enums.EmailFormat.Text;
            OtherEmailAddress2Language = PriraVik.BusinessObjects.Enums.EmailLanguage.English;

            BrokerID = "";
            TaxID = "";

            // Last assignment in Clear; after it, every property in this class has been set once.
            ThirdPartyAccountNumber = "";
        }

        #region Properties
        /// <summary>
        /// Bound to 'Location Number'
        /// </summary>
        public string LocationNumber
        {
            get
            {
                return _LocationNumber;
            }
            set
            {
                // Location Number is kept as a string, so leading zeros or letters pass through
                // unchanged.
                _LocationNumber = value;
                OnPropertyChanged("LocationNumber");
            }
        }

        /// <summary>
        /// Bound to 'Email Address'
        /// </summary>
        public string EmailAddress
        {
            get
            {
                return _EmailAddress;
            }
            set
            {
                _EmailAddress = value;
                OnPropertyChanged("EmailAddress");
            }
        }

        /// <summary>
        /// Bound to 'Email Language' 
        /// </summary>
        public PriraVik.BusinessObjects.Enums.EmailLanguage EmailAddressLanguage
        {
            get
            {
                return _EmailAddressLanguage;
            }
            set
            {
                // The enum value is stored without validation; a cast from an undefined integer is
                // kept as is.
                _EmailAddressLanguage = value;

                OnPropertyChanged("EmailAddressLanguage");
            }
        }

        /// <summary>
        /// Bound to 'Email Format'
        /// </summary>
        public PriraVik.BusinessObjects.Enums.EmailFormat EmailAddressFormat
        {
            get
            {
                return _EmailAddressFormat;
            }
            set
            {
                _EmailAddressFormat = value;

                OnPropertyChanged("EmailAddressFormat");
            }
        }

        /// <summary>
        /// Bound to 'Duties and Taxes Account Number'
        /// </summary>
        public string DutiesAndTaxesAccountNumber
        {
            get
            {
                return _DutiesAndTaxesAccountNumber;
            }
            set
            {
                // Stored separately from AccountNumber and ThirdPartyAccountNumber; no setter
                // copies or syncs values between the account fields.
                _DutiesAndTaxesAccountNumber = value;
                OnPropertyChanged("DutiesAndTaxesAccountNumber");
            }
        }

        /// <summary>
        /// Bound to 'Alt Email 1' 
        /// </summary>
        public string OtherEmailAddress1
        {
            get
            {
                return _OtherEmailAddress1;
            }
            set
            {
                _OtherEmailAddress1 = value;
                OnPropertyChanged("OtherEmailAddress1");
            }
        }

        /// <summary>
        /// Bound to 'Alt Email 1 Language'
        /// </summary>
        public PriraVik.BusinessObjects.Enums.EmailLanguage OtherEmailAddress1Language
        {
            get
            {
                return _OtherEmailAddress1Language;
            }
            set
            {
                _OtherEmailAddress1Language = value;

                OnPropertyChanged("OtherEmailAddress1Language");
            }
        }

        /// <summary>
        /// Bound to 'Alt Email 1 Format'
        /// </summary>
        public PriraVik.BusinessObjects.Enums.EmailFormat OtherEmailAddress1Format
        {
            get
            {
                return _OtherEmailAddress1Format;
            }
            set
            {
                _OtherEmailAddress1Format = value;

                OnPropertyChanged("OtherEmailAddress1Format");
            }
        }

        /// <summary>
        /// Bound to 'Alt Email 2'
        /// </summary>
        public string OtherEmailAddress2
        {
            get
            {
                return _OtherEmailAddress2;
            }
            set
            {
                _OtherEmailAddress2 = value;

                OnPropertyChanged("OtherEmailAddress2");
            }
        }

        /// <summary>
        /// Bound to 'Alt Email 2 Language'
        /// </summary>
        public PriraVik.BusinessObjects.Enums.EmailLanguage OtherEmailAddress2Language
        {
            get
            {
                return _OtherEmailAddress2Language;
            }
            set
            {
                _OtherEmailAddress2Language = value;

                OnPropertyChanged("OtherEmailAddress2Language");
            }
        }

        /// <summary>
        /// Bound to 'Alt Email 2 Format'
        /// </summary>
        public PriraVik.BusinessObjects.Enums.EmailFormat OtherEmailAddress2Format
        {
            get
            {
                return _OtherEmailAddress2Format;
            }
            set
            {
                _OtherEmailAddress2Format = value;
                OnPropertyChanged("OtherEmailAddress2Format");
            }
        }

        /// <summary>
        /// Bound to 'Verification completed'
        /// </summary>
        public bool VerificationCompleted
        {
            get
            {
                return _VerificationCompleted;
            }
            set
            {
                // Only holds the check box state; no code in this class changes it in response to
                // edits of the address fields.
                _VerificationCompleted = value;
                OnPropertyChanged("VerificationCompleted");
            }
        }

        /// <summary>
        /// Bound to 'Shipper/Recipient Related'
        /// </summary>
        public bool ShipperRecipientRelated
        {
            get
            {
                return _ShipperRecipientRelated;
            }
            set
            {
                _ShipperRecipientRelated = value;
                OnPropertyChanged("ShipperRecipientRelated");
            }
        }

        /// <summary>
        /// Bound to 'Phone Number Extension'
        /// </summary>
        public string PhoneNumberExtension
        {
            get
            {
                return _PhoneNumberExtension;
            }
            set
            {
                // The extension is a separate string from PhoneNumber; no setter joins or parses
                // the two.
                _PhoneNumberExtension = value;

                OnPropertyChanged("PhoneNumberExtension");
            }
        }

        /// <summary>
        /// Bound to 'Phone Number'
        /// </summary>
        public string PhoneNumber
        {
            get
            {
                return _PhoneNumber;
            }
            set
            {
                _PhoneNumber = value;

                OnPropertyChanged("PhoneNumber");
            }
        }

        /// <summary>
        /// Bound to 'Fax Number'
        /// </summary>
        public string FaxNumber
        {
            get
            {
                return _FaxNumber;
            }
            set
            {
                _FaxNumber = value;
                OnPropertyChanged("FaxNumber");
            }
        }

        /// <summary>
        /// Bound to 'AccountNumber'
        /// </summary>
        public string AccountNumber
        {
            get
            {
                return _AccountNumber;
            }
            set
            {
                _AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        }

        /// <summary>
        /// Bound to 'Residential'
        /// </summary>
        public bool Residential
        {
            get
            {
                return _Residential;
            }
            set
            {
                // Setting this flag raises only "Residential"; no other property depends on it.
                _Residential = value;
                OnPropertyChanged("Residential");
            }
        }

        /// <summary>
        /// Bound to 'Address ID'
        /// </summary>
        public string ID
        {
            get
            {
                return _ID;
            }
            set
            {
                // This ID is a string, defaulting to "", unlike DatabaseType.ID, which is an int
                // that starts at -1.
                _ID = value;
                OnPropertyChanged("ID");
            }
        }

        /// <summary>
        /// Bound to 'Contact'
        /// </summary>
        public string Contact
        {
            get
            {
                return _Contact;
            }
            set
            {
                _Contact = value;
                OnPropertyChanged("Contact");
            }
        }

        /// <summary>
        /// Bound to 'Company'
        /// </summary>
        public string Company
        {
            get
            {
                return _Company;
            }
            set
            {
                _Company = value;
                OnPropertyChanged("Company");
            }
        }

        /// <summary>
        /// Bound to 'Address1'
        /// </summary>
        public string Address1
        {
            get
            {
                return _Address1;
            }
            set
            {
                _Address1 = value;
                OnPropertyChanged("Address1");
            }
        }

        /// <summary>
        /// Bound to 'Address2'
        /// </summary>
        public string Address2
        {
            get
            {
                return _Address2;
            }
            set
            {
                _Address2 = value;
                OnPropertyChanged("Address2");
            }
        }

        /// <summary>
        /// Bound to 'City'
        /// </summary>
        public string City
        {
            get
            {
                return _City;
            }
            set
            {
                _City = value;
                OnPropertyChanged("City");
            }
        }

        /// <summary>
        /// Bound to 'State'
        /// </summary>
        public string State
        {
            get
            {
                return _State;
            }
            set
            {
                _State = value;
                OnPropertyChanged("State");
            }
        }

        /// <summary>
        /// Bound to 'PostalCode'
        /// </summary>
        public string PostalCode
        {
            get
            {
                return _PostalCode;
            }
            set
            {
                _PostalCode = value;
                OnPropertyChanged("PostalCode");
            }
        }

        /// <summary>
        /// Bound to 'Country'
        /// </summary>
        public string Country
        {
            get
            {
                return _Country;
            }
            set
            {
                // No check is made that the value is a known country code; any string, including
                // empty or null, is stored and announced.
                _Country = value;
                OnPropertyChanged("Country");
            }
        }
        #endregion
    }
    #endregion

    #region Base
    /// <summary>
    /// Class to model Data Service > Databases > "Address Contacts" Database.
    /// Implements 'INotifyPropertyChanged' Interface to support Observable Collections, Data Binding.
    /// </summary>
    public class BaseObject : INotifyPropertyChanged
    {
        #region Interface
        /// <summary>
        /// INotifyPropertyChanged Interface Member.  Connected to 'Observable Collection'.  
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        /// <summary>
        /// A Wrapper to maintain PropertyChanged Notifications
        /// </summary>
        /// <param name="propertyname">The name of the Property</param>
        protected void OnPropertyChanged(string propertyname)
        {
            // The delegate is copied to a local before the null test. If another thread removes
            // the last handler between the test and the call, the local copy still holds a
            // delegate, so the invocation cannot throw NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;

            // The handler is null while no one has subscribed, which is always true during the
            // constructors above. In that case the call simply does nothing.
            if (handler != null)
            {
                // The sender is the changed object, and the string must match the property name
                // exactly for bindings to react. Callers pass literal strings, so a misspelled
                // name compiles but updates no binding.
                handler(this, new PropertyChangedEventArgs(propertyname));
            }
        }
    }
    #endregion
}
