using System;

using PriraVik.BusinessObjects;
using System.ComponentModel;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects
{
	/// <summary>
	/// An implementation of the original address used for DB storage.
	/// </summary>
    [Serializable]
	public class Address : BaseModel, ICloneable
    {
		#region Constructors
		public Address()
			: this(PELVAVIOAddressTypes.NONE)
		{
		}
        /// <summary>
        /// Imports another addresses properties into this.
        /// </summary>
        /// <param name="a">The address to be cloned.</param>
        public Address(Address a)
        {
            // Copy constructor. Null strings become "" while CellPhoneNumber keeps null. Routing
            // is shared with the source, not copied.
            _ID = a.ID ?? "";
            _CompanyName = a.CompanyName ?? "";
            _Telephone = a.Telephone ?? "";
            _EmailAddress = a.EmailAddress ?? "";
            _ContactName = a.ContactName ?? "";
            _Address1 = a.Address1 ?? "";
            _Address2 = a.Address2 ?? "";
            _Address3 = a.Address3 ?? "";
            _City = a.City ?? "";
            _State = a.State ?? "";
            _PostalCode = a.PostalCode ?? "";
            _Country = a.Country ?? "";
            _TaxID = a.TaxID ?? "";
            _AccountNumber = a.AccountNumber ?? "";
            _AccountType = a.AccountType;
            Enabled = a.Enabled;
            _DatabaseID = a.DatabaseID;
            _Routing = a.Routing;
            _AddressType = a.AddressType;
            _CellPhoneNumber = a.CellPhoneNumber;
            _LookupCityFromPostal = a._LookupCityFromPostal; 
        }
		/// <summary>
		/// Imports another addresses properties into this, from a BO address.
		/// </summary>
		/// <param name="a">The address to be imported.</param>
		public Address(PriraVik.BusinessObjects.AddressBookItem a)
		{
			// Fields are read through a.Address without a null check, and a.CellPhoneNumber is
			// read at the end without one too. A null phone or email keeps the field null.
			_ID = a.ID ?? "";
			_CompanyName = a.Address.Company ?? "";
            if(a.PhoneNumber != null)
			    _Telephone = a.PhoneNumber.PhoneNumber ?? "";
            if(a.Email != null)
			    _EmailAddress = a.Email.Address ?? "";
			_ContactName = a.Address.Contact ?? "";
			_Address1 = a.Address.Address1 ?? "";
			_Address2 = a.Address.Address2 ?? "";
			_Address3 = a.Address.Address3 ?? "";
			_City = a.Address.City ?? "";
			_State = a.Address.State ?? "";
			_PostalCode = a.Address.PostalCode ?? "";
			_Country = a.Address.Country ?? "";
			_TaxID = a.TaxID ?? "";
			_AccountNumber = a.PELVAVIOAccountNumber ?? "";
			_AccountType = EnumHelpers.ConvertBackPELVAVIOAccountType(a.PELVAVIOAccountType);
			_Routing = new CityRouting();
			_AddressType = EnumHelpers.ConvertBackPELVAVIOAddressType(a.PELVAVIOAddressType);
			// When DatabaseID is null the field stays 0.
			if(a.DatabaseID != null)
				_DatabaseID = (int)a.DatabaseID;
            Enabled = true;
            _LookupCityFromPostal = false; 
            _CellPhoneNumber = a.CellPhoneNumber.PhoneNumber; 
		}

		/// <summary>
		/// Initializes a new, empty, instance of a PELVAVIO.Shipping.BusinessObjects.Address.
		/// </summary>
		/// <param name="t">The address type for the initialized address.</param>
		public Address(PELVAVIOAddressTypes t)
		{
			_ID = "";
			_CompanyName = "";
			_Telephone = "";
			_EmailAddress = "";
			_ContactName = "";
			_Address1 = "";
			_Address2 = "";
			_Address3 = "";
			_City = "";
			_State = "";
			_PostalCode = "";
			_Country = "";
			_TaxID = "";
			_AccountNumber = "";
			_AddressType = t;
            Enabled = true;
			Routing = new CityRouting();
			_LookupCityFromPostal = false; 
            _CellPhoneNumber = "";
		}
		#endregion
        #region Methods
        /// <summary>
        /// Used to covert a PELVAVIO based addres book item into a BO addressbookitem.
        /// </summary>
        /// <param name="a">Address to convert from.</param>
        public PriraVik.BusinessObjects.AddressBookItem ConvertAddressToAddressBookItem(Address a)
        {
            // addr.Address, PhoneNumber, Email and CellPhoneNumber are used as if the new item
            // always creates them. The State is copied for every country, unlike
            // ConvertToAddressBookItem.
            PriraVik.BusinessObjects.AddressBookItem addr = new PriraVik.BusinessObjects.AddressBookItem();
            addr.ID = a.ID ?? "";
            addr.Address.Company = a.CompanyName ?? "";
            if (a.Telephone != null)
                addr.PhoneNumber.PhoneNumber = a.Telephone ?? "";
            if(a.EmailAddress != null)
                addr.Email.Address = a.EmailAddress ?? "";
            addr.Address.Contact = a.ContactName ?? "";
            addr.Address.Address1 = a.Address1 ?? "";
            addr.Address.Address2 = a.Address2 ?? "";
            addr.Address.Address3 = a.Address3 ?? "";
            addr.Address.City = a.City ?? "";
            addr.Address.State = a.State ?? "";
            addr.Address.PostalCode = a.PostalCode ?? "";
            addr.Address.Country = a.Country ?? "";
            addr.TaxID = a.TaxID ?? "";
            addr.PELVAVIOAccountNumber = a.AccountNumber ?? "";
            addr.PELVAVIOAccountType = EnumHelpers.ConvertPELVAVIOAccountType(a.AccountType);
            addr.PELVAVIOAddressType = EnumHelpers.ConvertPELVAVIOAddressType(a.AddressType);
            addr.DatabaseID = a.DatabaseID;
            addr.CellPhoneNumber.PhoneNumber = a.CellPhoneNumber;
            // This sets Enabled on this instance, not on the source or the result.
            Enabled = true;
                        
            return addr;
        }

        /// <summary>
        /// Determine if the address is a valid address based upon existing of enabled, address, or company and contact name.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // A disabled address counts as empty whatever its fields hold.
                if (!Enabled)
                    return true;
                else if(string.IsNullOrEmpty(Address1) && string.IsNullOrEmpty(City) && string.IsNullOrEmpty(CompanyName) && string.IsNullOrEmpty(ContactName))
                    return true;
                else
                    return false;
                
            }
        }
        /// <summary>
        /// Determine if the address is a valid address based upon existing of address, or company and contact name.
        /// </summary>
        public bool AddressHasData
        {
            get
            {
                // Only Address1, City, CompanyName and ContactName are checked, so an address with
                // just a postal code or phone still counts as having no data.
                if (string.IsNullOrEmpty(Address1) && string.IsNullOrEmpty(City) && string.IsNullOrEmpty(CompanyName) && string.IsNullOrEmpty(ContactName))
                    return false;
                else
                    return true;

            }
        }

        /// <summary>
		/// Use for converting an instance of a Address into an instance of AddressBookItem.
		/// </summary>
		public PriraVik.BusinessObjects.AddressBookItem ConvertToBusinessObjectAddress(Address a)
        {
            PriraVik.BusinessObjects.AddressBookItem newAddress = new PriraVik.BusinessObjects.AddressBookItem();
            newAddress.Address.Address1 = a.Address1;
            newAddress.Address.Address2 = a.Address2;
            newAddress.Address.Address3 = a.Address3;
            newAddress.Address.City = a.City;
            // The State is sent only for US, CA and MX, and is left at the item's default for
            // other countries. Nulls are passed through unchanged here.
            if ((a.Country != null) && (a.Country == "US" || a.Country == "CA" || a.Country == "MX"))
                newAddress.Address.State = a.State;
            newAddress.Address.Company = a.CompanyName;
            newAddress.Address.Contact = a.ContactName;
            newAddress.Address.Country = a.Country;
            newAddress.Address.PostalCode = a.PostalCode;
            newAddress.PELVAVIOAddressType = EnumHelpers.ConvertPELVAVIOAddressType(a.AddressType);
            newAddress.Email.Address = a.EmailAddress;
            newAddress.PhoneNumber.PhoneNumber = a.Telephone;
            newAddress.PELVAVIOAccountNumber = a.AccountNumber;
            newAddress.PELVAVIOAccountType = EnumHelpers.ConvertPELVAVIOAccountType(a.AccountType);
            newAddress.TaxID = a.TaxID;

            newAddress.ID = a.ID;
            newAddress.DatabaseID = a.DatabaseID;
            newAddress.CellPhoneNumber.PhoneNumber = a.CellPhoneNumber; 
            return newAddress;
        }
        /// <summary>
		/// Use for converting an instance of a Address into an instance of AddressBookItem.
		/// </summary>
		public PriraVik.BusinessObjects.AddressBookItem ConvertToAddressBookItem()
        {
            PriraVik.BusinessObjects.AddressBookItem newAddress = new PriraVik.BusinessObjects.AddressBookItem();
            newAddress.Address.Address1 = Address1;
            newAddress.Address.Address2 = Address2;
            newAddress.Address.Address3 = Address3;
            newAddress.Address.City = City;
            // The same conversion as ConvertToBusinessObjectAddress, applied to this instance
            // instead of an argument.
            if ((Country != null) && (Country == "US" || Country == "CA" || Country == "MX"))
                newAddress.Address.State = State;
            newAddress.Address.Company = CompanyName;
            newAddress.Address.Contact = ContactName;
            newAddress.Address.Country = Country;
            newAddress.Address.PostalCode = PostalCode;
            newAddress.PELVAVIOAddressType = EnumHelpers.ConvertPELVAVIOAddressType(AddressType);
            newAddress.Email.Address = EmailAddress;
            newAddress.PhoneNumber.PhoneNumber = Telephone;
            newAddress.PELVAVIOAccountNumber = AccountNumber;
            newAddress.PELVAVIOAccountType = EnumHelpers.ConvertPELVAVIOAccountType(AccountType);
            newAddress.TaxID = TaxID;

            newAddress.ID = ID;
            newAddress.DatabaseID = DatabaseID;
            newAddress.CellPhoneNumber.PhoneNumber = CellPhoneNumber; 
            return newAddress;
        }
		/// <summary>
        /// Creates a clone of this object (c# ICloneable interface).
        /// </summary>
        public Address CloneObject()
        {
            // The clone keeps the State for every country, which differs from the conversions that
            // keep it only for US, CA and MX. Routing must be non-null or CloneObject throws.
            Address c = new Address();
            c.ID = ID ?? "";
            c.CompanyName = CompanyName ?? "";
            c.Telephone = Telephone ?? "";
            c.EmailAddress = EmailAddress ?? "";
            c.ContactName = ContactName ?? "";
            c.Address1 = Address1 ?? "";
            c.Address2 = Address2 ?? "";
            c.Address3 = Address3 ?? "";
            c.City = City ?? "";
            c.State = State ?? "";
            c.PostalCode = PostalCode ?? "";
            c.Country = Country ?? "";
            // The enum round trip through ToString and Parse gives the same value back.
            c.AddressType = (PELVAVIOAddressTypes)Enum.Parse(typeof(PELVAVIOAddressTypes), AddressType.ToString());
            c.AccountNumber = AccountNumber ?? "";
            c.TaxID = TaxID ?? "";
            c.Enabled = Enabled;
            c.AccountType = (PELVAVIOAccountType)Enum.Parse(typeof(PELVAVIOAccountType), AccountType.ToString());
            c.Routing = Routing.CloneObject();
            c.DatabaseID = DatabaseID;
            c.LookupCityFromPostal = LookupCityFromPostal;
            c.CellPhoneNumber = CellPhoneNumber;
            
            return c;
        }
        #endregion
        #region ICloneable members
        /// <summary>
        /// A wrapper for ICloneable clone object.
        /// </summary>
        public object Clone()
        {
            return CloneObject();
        }
        #endregion
		#region Properties
        /// <summary>
        /// A formatted output of the contents of the address.
        /// </summary>
        public string Formatted
        {
            get
            {
                string s = "";
                // Fields are joined one per line in a fixed order, with each null written as an
                // empty line.
                s += AddressType.ToString() + Environment.NewLine;
                s += _ID + Environment.NewLine;
                s += _CompanyName + Environment.NewLine;
                s += _Telephone + Environment.NewLine;
                s += _EmailAddress + Environment.NewLine;
                s += _ContactName + Environment.NewLine;
                s += _Address1 + Environment.NewLine;
                s += _Address2 + Environment.NewLine;
                s += _Address3 + Environment.NewLine;
                s += _City + Environment.NewLine;
                s += _State + Environment.NewLine;
                s += _PostalCode + Environment.NewLine;
                s += _Country + Environment.NewLine;
                s += _TaxID + Environment.NewLine;
                s += _AccountNumber + Environment.NewLine;
                return s;
            }

        }
        string _ID;
        /// <summary>
		/// Address Book ID for this Address
		/// </summary>
		[Description("Address ID")]
		public string ID
        {
            get { return _ID; }
            set { _ID = value; OnPropertyChanged("ID"); }
        }

        string _CompanyName;
        /// <summary>
		/// Getter and Setter for the Alias for this address.
		/// </summary>
		[Description("Company Name")]
		public string CompanyName
        {
            get { return _CompanyName; }
            set { _CompanyName = value; OnPropertyChanged("CompanyName"); OnPropertyChanged("Formatted"); }
        }

        string _Telephone;
        /// <summary>
		/// Getter and Setter for the Address contact info.
		/// </summary>
		[Description("Telephone")]
		public string Telephone
        {
            get { return _Telephone; }
            set { _Telephone = value; OnPropertyChanged("Telephone"); OnPropertyChanged("Formatted"); }
        }

        string _EmailAddress;
        /// <summary>
		/// Getter and Setter for the Address contact email address.
		/// </summary>
		[Description("Email Address")]
		public string EmailAddress
        {
            get { return _EmailAddress; }
            set { _EmailAddress = value; OnPropertyChanged("EmailAddress"); OnPropertyChanged("Formatted"); }
        }

        string _ContactName;
        /// <summary>
		/// Getter and Setter for the Contact name for this address.
		/// </summary>
		[Description("Contact Name")]
		public string ContactName
        {
            get { return _ContactName; }
            set { _ContactName = value; OnPropertyChanged("ContactName"); OnPropertyChanged("Formatted"); }
        }

        string _Address1;
        /// <summary>
		/// Getter and Setter for the Address1 for this address.
		/// </summary>
		[Description("Address 1")]
		public string Address1
        {
            get { return _Address1; }
            set { _Address1 = value; OnPropertyChanged("Address1"); }
        }

        string _Address2;
        /// <summary>
		/// Getter and Setter for the Address2 for this address.
		/// </summary>
		[Description("Address 2")]
		public string Address2
        {
            get { return _Address2; }
            set { _Address2 = value; OnPropertyChanged("Address2"); }
        }

        string _Address3;
        /// <summary>
		/// Getter and Setter for the Address3 for this address.
		/// </summary>
		[Description("Address 3")]
		public string Address3
        {
            get { return _Address3; }
            set { _Address3 = value; OnPropertyChanged("Address3"); }
        }

        string _City;
        /// <summary>
		/// Getter and Setter for the City for this address.
		/// </summary>
		[Description("City")]
		public string City
        {
            get { return _City; }
            set { _City = value; OnPropertyChanged("City"); }
        }

        string _State;
        /// <summary>
		/// Getter and Setter for the State for this address.
		/// </summary>
		[Description("Province/State Code")]
		public string State
        {
            get { return _State; }
            set { _State = value; OnPropertyChanged("State"); }
        }

        string _PostalCode;
        /// <summary>
		/// Getter and Setter for the Postal Code for this address.
		/// </summary>
		[Description("Postal Code")]
		public string PostalCode
        {
            get { return _PostalCode; }
            set { _PostalCode = value; OnPropertyChanged("PostalCode"); }
        }

        string _Country;
        /// <summary>
		/// Getter and Setter for the County Code for this address.
		/// </summary>
		[Description("Country")]
		public string Country
        {
            get { return _Country; }
            set { _Country = value; OnPropertyChanged("Country"); OnPropertyChanged("Formatted"); }
        }

        PELVAVIOAddressTypes _AddressType;
        /// <summary>
		/// Getter and Setter for the AddressType for this address
		/// </summary>
		[Description("Address Type")]
		public PELVAVIOAddressTypes AddressType
        {
            get { return _AddressType; }
            set { _AddressType = value; OnPropertyChanged("AddressType"); OnPropertyChanged("Formatted"); }
        }

        string _AccountNumber;
        /// <summary>
		/// Getter and Setter for the AccountNumber for this address.
		/// </summary>
		[Description("Account Number")]
		public string AccountNumber
        {
            get { return _AccountNumber; }
            set { _AccountNumber = value; OnPropertyChanged("AccountNumber"); }
        }

        string _TaxID;
        /// <summary>
        /// Getter and Setter for the Tax ID Number for this address.
        /// </summary>
        [Description("Tax ID Number")]
        public string TaxID
        {
            get { return _TaxID; }
            set { _TaxID = value; OnPropertyChanged("TaxID"); }
        }

        PELVAVIOAccountType _AccountType;
        /// <summary>
        /// Getter and setter for the PELVAVIO Account Type.
        /// </summary>
        [Description("Account/Entity Type")]
        public PELVAVIOAccountType AccountType
        {
            get { return _AccountType; }
            set { _AccountType = value; OnPropertyChanged("AccountType"); }
        }

        CityRouting _Routing;
        /// <summary>
        /// getter and setter for the City Routing object of this Address.
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public CityRouting Routing
        {
            get { return _Routing; }
            set { _Routing = value; OnPropertyChanged("Routing"); }
        }

        int _DatabaseID;
        /// <summary>
        /// getter and setter for the internal Database Id (Address id)
        /// </summary>
        public int DatabaseID
        {
            get { return _DatabaseID; }
            set { _DatabaseID = value; OnPropertyChanged("DatabaseID"); }
        }

        string _CellPhoneNumber;
        /// <summary>
        /// Getter and Setter for the cell phone number.
        /// </summary>
        public string CellPhoneNumber
        {
            get { return _CellPhoneNumber; }
            set { _CellPhoneNumber = value; OnPropertyChanged("CellPhoneNumber"); }
        }
        bool _Enabled;
        /// <summary>
        /// Getter and setter for whether this address is enabled.
        /// </summary>
        public bool Enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; OnPropertyChanged("Enabled"); }
        }
        bool _LookupCityFromPostal;
        /// <summary>
        /// Getter and Setter to allow lookup of GB city name from the postal code.
        /// </summary>
        [Description("Lookup GB City")]
        public bool LookupCityFromPostal
        {
            get { return _LookupCityFromPostal; }
            set { _LookupCityFromPostal = value; OnPropertyChanged("LookupCityFromPostal"); }
        }

		#endregion
    }

    /// <summary>
    /// A small item holding an ID and a code. CloneObject copies both fields.
    /// </summary>
    [Serializable]
    public class AddressBookItem : ICloneable
    {
        /// <summary>
        /// Getter and setter for the AddressBook ID.
        /// </summary>
        public int? ID { get; set; }
        /// <summary>
        /// Getter and setter for the AddressBookCode.
        /// </summary>
        public string Code  {get;set;}
        /// <summary>
        /// A copy method to return a copied instance of this object.
        /// </summary>
        public AddressBookItem CloneObject()
        {
            AddressBookItem ab = new AddressBookItem();
            ab.ID = ID;
            ab.Code = Code;
            return ab;
        }
        /// <summary>
        /// Implementation of ICloneable.
        /// </summary>
        public object Clone()
        {
            return CloneObject();
        }
    }
}
