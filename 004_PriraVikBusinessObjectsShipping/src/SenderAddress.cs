using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Class to store all infromation for the address
    /// </summary>
    [Serializable]
    public class SenderAddress
    {
        /// <summary>
        /// object that contains address line 1 of the address
        /// </summary>
        private  string _Address1 = null;
        /// <summary>
        /// object that contains address line 2 of the address
        /// </summary>
        private  string _Address2 = null;
        /// <summary>
        /// object contains the city of the place
        /// </summary>
        private string _City = null;
        /// <summary>
        /// object containing the state of the place
        /// </summary>
        private  string _State = null;
        /// <summary>
        /// object containing the zip code for the place
        /// </summary>
        private string _Zip = null;
        /// <summary>
        /// object containing the country code for the place
        /// </summary>
        private string _Country = null;
        /// <summary>
        /// object has the phone number of the place and the extenstion
        /// </summary>
        private Phone _Phone = null;
        /// <summary>
        /// object contains the name of the department of the person 
        /// </summary>
        private string _Department = null;
        /// <summary>
        /// object contains the account number of the person
        /// </summary>
        private string _AccountNumber = null;
        private string _ID=null;
        private string _ContactName = null;
        private string _CompanyName = null;
        private Phone _Fax = null;
        private Phone _Pager = null;
        private TaxID _TaxID = null;
        private string _USPSMailerID = null;
        private string _LTLAccountNumber = null;
        /// <summary>
        /// method to determine if the sender address is empty or not.
        /// </summary>
        /// <returns>bool</returns>
        public bool EmptySender()
        {
            // The sender counts as empty only when both AccountNumber and ID are null or
            // whitespace. Address, contact and phone fields are ignored. For example,
            // AccountNumber "  " with ID "" gives true, while ID "A1" alone gives false.
            if ((this.AccountNumber==null || this.AccountNumber.Trim() == "" ) && (this.ID==null || this.ID.Trim() == ""))
                return true;

            return false;
        }
        #region Utility Methods
        public bool AccountPopulated
        {
            get
            {
                // Whitespace-only counts as not populated, the same rule EmptySender uses for
                // AccountNumber.
                if (this.AccountNumber == null || this.AccountNumber.Trim() == "")
                    return false;
                return true;
            }
        }

        public bool SenderIDPopulated
        {
            get
            {
                // Whitespace-only counts as not populated, the same rule EmptySender uses for ID.
                if (this.ID == null || this.ID.Trim() == "")
                    return false;
                return true;
            }
        }

        public bool SenderAddressPopulated
        {
            get
            {
                // Only Address1 is checked. A sender with only Address2, City or Zip filled in
                // reports false.
                if (this.Address1 == null || this.Address1.Trim() == "")
                    return false;
                      return true;
            }
        }
        #endregion

        #region Class Properties
        [System.ComponentModel.Description("USPS Mailer ID")]
        public string USPSMailerID
        {
            get { return _USPSMailerID; }
            set { _USPSMailerID = value; }
        }

        [System.ComponentModel.Description("Tax ID")]
        public TaxID TaxID
        {
            get { return _TaxID; }
            set { _TaxID = value; }
        }
        /// <summary>
        /// public property to get the tax id number for transactional purpose
        /// </summary>
        ///  /// <returns>string</returns>
        [System.ComponentModel.Description("Tax ID Number Transactional")]
        [FSMSTaggedFieldIDAttribute("1139")]
        public string TransactionalTaxIDNumber
        {
            get
            {
                // The number is returned untrimmed. A number of "  " is sent as "  ", while
                // TransactionalTaxIDType reports None for the same value.
                if (_TaxID == null || _TaxID.Number == null)
                    return "";
                else
                    return _TaxID.Number;
            }
        }

        [System.ComponentModel.Description("Tax ID Type Transactional")]
        [FSMSTaggedFieldIDAttribute("1352")]

        public TaxIDType TransactionalTaxIDType
        {
            get
            {
                // The type follows the number. A blank or whitespace number reports TaxIDType.None
                // even when _TaxID.Type is set, so tags 1139 and 1352 never send a type without a
                // number.
                if (_TaxID == null || _TaxID.Number == null || _TaxID.Number.Trim()=="")
                    return TaxIDType.None;
                else
                    return _TaxID.Type;
            }
        }


        [System.ComponentModel.Description("Pager")]
        public Phone Pager
        {
            get { return _Pager; }
            set { _Pager = value; }
        }

        /// <summary>
        /// public property to get the Pager for transactional purpose
        /// </summary>
        /// <returns>string</returns>
        [System.ComponentModel.Description("Pager Number Transactional")]
		[FSMSTaggedFieldID("1341")]
        public string TransactionalPagerNumber
        {
            get
            {
                // A null Pager gives "" rather than null for tag 1341.
                if (Pager == null)
                    return "";
                else
                    return Pager.CleanNumberExtenstion();
            }
        }


        [System.ComponentModel.Description("Fax")]
        public Phone Fax
        {
            get { return _Fax; }
            set { _Fax = value; }
        }

         /// <summary>
        /// public property to get the Fax for transactional purpose
        /// </summary>
        /// <returns>string</returns>
        [System.ComponentModel.Description("Fax Number For Transaction")]
        [FSMSTaggedFieldIDAttribute("1103")]
        public string TransactionalFaxNumber
        {
            get
            {
                // A null Fax gives "" rather than null for tag 1103.
                if (Fax == null)
                    return "";
                else
                    return Fax.CleanNumberExtenstion();
            }

        }


        /// <summary>
        /// public property to get the Contact Name
        /// </summary>
        /// <returns>string</returns>
        [FSMSTaggedFieldIDAttribute("32")]
        [System.ComponentModel.Description("Contact Name")]
        public  string ContactName
        {
            get { return _ContactName; }
            set { _ContactName = value; }
        }

        /// <summary>
        /// public property to get the CompanyName
        /// </summary>
        /// <returns>string</returns>
        [FSMSTaggedFieldIDAttribute("4")]
        [System.ComponentModel.Description("Company Name")]
        public  string CompanyName
        {
            get { return _CompanyName; }
            set { _CompanyName = value; }
        }

        /// <summary>
        /// public property to get the Address1
        /// </summary>
        /// <returns>string</returns>
        [FSMSTaggedFieldIDAttribute("5")]
        [System.ComponentModel.Description("Address 1")]
        public  string Address1
        {
            get { return _Address1; }
            set { _Address1 = value; }
        }

        /// <summary>
        /// public property to get the Address2
        /// </summary>
        /// <returns>string</returns>
        [FSMSTaggedFieldIDAttribute("6")]
        [System.ComponentModel.Description("Address 2")]
        public  string Address2
        {
            get { return _Address2; }
            set { _Address2 = value; }
        }

        /// <summary>
        /// public property to get the address city
        /// </summary>
        ///  /// <returns>string</returns>
        [FSMSTaggedFieldIDAttribute("7")]
        [System.ComponentModel.Description("City")]
        public  string City
        {
            get { return _City; }
            set { _City = value; }
        }

        /// <summary>
        /// public property to get the address state
        /// </summary>
        ///  /// <returns>string</returns>
        [FSMSTaggedFieldIDAttribute("8")]
        [System.ComponentModel.Description("State Code")]
        public  string State
        {
            get { return _State; }
            set { _State = value; }
        }

        /// <summary>
        /// public property to get the zip code
        /// </summary>
        ///  /// <returns>string</returns>
        [FSMSTaggedFieldIDAttribute("9")]
        [System.ComponentModel.Description("Postal Code")]
        public  string Zip
        {
            get { return _Zip; }
            set { _Zip = value; }
        }

        /// <summary>
        /// public property to get the country code
        /// </summary>
        ///  /// <returns>string</returns>
        [FSMSTaggedFieldIDAttribute("117")]
        [System.ComponentModel.Description("Country/Territory Code")]
        public  string Country
        {
            get { return _Country; }
            set { _Country = value; }
        }

        /// <summary>
        /// public property to get the object that contains the phone information of the person and his extension
        /// </summary>
        ///  /// <returns>object Phone</returns>
        [System.ComponentModel.Description("Phone Number")]
        public Phone Phone
        {
            get { return _Phone; }
            set { _Phone = value; }
        }

        [FSMSTaggedFieldIDAttribute("183")]
        [System.ComponentModel.Description("Phone Number Transaction")]
        public string TransactionalPhone
        {
            get
            {
                // The phone goes out as two tags, the trimmed number under 183 and the extension
                // under 1298. Fax and Pager instead send one value from CleanNumberExtenstion.
                if (this.Phone == null || this.Phone.Number == null)
                    return "";
                else
                    return this.Phone.Number.Trim();
            }
        }

        [FSMSTaggedFieldIDAttribute("1298")]
        [System.ComponentModel.Description("Phone Number Extension Transaction")]
        public string TransactionalPhoneExtension
        {
            get
            {
                // A null Phone or null Extension gives "", so tag 1298 is always a string, never
                // null.
                if (this.Phone == null || this.Phone.Extension == null)
                    return "";
                else
                    return this.Phone.Extension.Trim();
            }
        
        }

        /// <summary>
        /// public property to get the department name of the person
        /// </summary>
        ///  /// <returns>string</returns>
        [FSMSTaggedFieldIDAttribute("38")]
        [System.ComponentModel.Description("Department Name")]
        public  string Department
        {
            get { return _Department; }
            set { _Department = value; }
        }

        /// <summary>
        /// public property to get the account number of the person
        /// </summary>
        ///  /// <returns>string</returns>
        [FSMSTaggedFieldIDAttribute("10")]
        [System.ComponentModel.Description("Account Number")]
        public  string AccountNumber
        {
            get { return _AccountNumber; }
            set { _AccountNumber = value; }
        }

        /// <summary>
        /// Unlike AccountNumber, this value has no tag attribute, so it appears only where the
        /// property is read directly.
        /// </summary>
        [System.ComponentModel.Description("Freight Account Number")]
        public  string LTLAccountNumber
        {
            get { return _LTLAccountNumber; }
            set { _LTLAccountNumber = value; }
        }

        /// <summary>
        /// This property has no tag attribute; EmptySender and SenderIDPopulated read it.
        /// </summary>
        [System.ComponentModel.Description("Address ID")]
        public string ID
        {
            get { return this._ID; }
            set { this._ID = value; }
        }

        public List<string> AddressLines
        {
            get
            {
                // A new list is built on every read, so changes to the returned list never reach
                // Address1 or Address2.
                List<string> _addressLines = new List<string>();
                // The null or empty check runs before Trim, so a whitespace-only line still adds
                // an entry. Address1 "Main St" with Address2 "   " yields ["Main St", ""]. When
                // Address1 is blank, Address2 becomes the first entry.
                if (!string.IsNullOrEmpty(this.Address1))
                {
                    _addressLines.Add(this.Address1.Trim());
                }
                if (!string.IsNullOrEmpty(this.Address2))
                {
                    _addressLines.Add(this.Address2.Trim());
                }
                return _addressLines;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// constructor for the sender address
        /// </summary>
        public SenderAddress()
        {
            // Every string starts as "" and every Phone or TaxID starts as a new object.
            // CloneObject and ToString depend on Phone, Fax and Pager being non-null. The null
            // checks in the transactional getters only matter after a setter assigns null.
            this.ID = "";

            this.ContactName = "";
            this.CompanyName = "";
            this.Address1 = "";
           this.Address2 = "";
           this.City = "";
           this.State = "";
           this.Zip = "";
           this.Country = "";
           this.Phone = new  Phone();
           this.Department = "";
           this.AccountNumber = "";
           this.LTLAccountNumber = "";
           this.Fax = new Phone();
            this.Pager = new Phone();
            this.USPSMailerID = "";
            this.TaxID = new TaxID();
        }

        #endregion Constructor

        #region Clone Methods

        /// <summary>
        /// Phone, Fax, Pager and TaxID are copied through their own CloneObject, so the copy does not
        /// share those objects with the source. The strings can be shared because they are
        /// immutable. Phone, Fax and Pager must be non-null here, otherwise this throws a
        /// NullReferenceException; the constructor sets them, but the public setters accept null.
        /// </summary>
        public SenderAddress CloneObject()
        {
            // The new instance starts with the constructor's defaults. Any field not assigned
            // below keeps that default instead of the source's value.
            SenderAddress Address = new SenderAddress();

            Address.AccountNumber = this.AccountNumber;
            Address.LTLAccountNumber = this.LTLAccountNumber;
            Address.Address1 = this.Address1;
            Address.Address2 = this.Address2;
            Address.City = this.City;
            Address.CompanyName = this.CompanyName;
            Address.ContactName = this.ContactName;
            Address.Country = this.Country;
            Address.Department = this.Department;
            Address.ID = this.ID;
            Address.Phone = this.Phone.CloneObject();
            Address.Fax = this.Fax.CloneObject();
            Address.State = this.State;
            Address.Zip = this.Zip;
            Address.Pager = this.Pager.CloneObject();
            Address.USPSMailerID = this.USPSMailerID;
            Address.TaxID = this.TaxID == null ? null : this.TaxID.CloneObject();

            return Address;
        }

        #endregion Clone Methods
        #region Clone

        /// <summary>
        /// This returns the same copy as CloneObject, typed as object for callers that expect that
        /// signature.
        /// </summary>
        public object Clone()
        {
            return this.CloneObject();
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// overridden method to return the string res[resentiation or rthe adress.
        /// </summary>
        /// <returns>string</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Lines end with "\n" regardless of platform, so the output looks the same on every
            // machine.
            sb.Append("**** Address Object *****\n");
            sb.Append("Contact: ").Append(this.ContactName).Append("\n");
            sb.Append("Company: ").Append(this.CompanyName).Append("\n");
            sb.Append("Address 1: ").Append(this.Address1).Append("\n");
            sb.Append("Address 2: ").Append(this.Address2).Append("\n");
            sb.Append("City: ").Append(this.City).Append("\n");
            sb.Append("State: ").Append(this.State).Append("\n");
            sb.Append("Zip: ").Append(this.Zip).Append("\n");
            sb.Append("Country: ").Append(this.Country).Append("\n");
            sb.Append("Department: ").Append(this.Department).Append("\n");
            // Phone is dereferenced directly, so a Phone set to null throws here. ID, Fax, Pager,
            // TaxID and USPSMailerID are not part of this summary.
            sb.Append("Phone: ").Append((this.Phone).ToString()).Append("\n");
            sb.Append("Account Number: ").Append(this.AccountNumber).Append("\n");
            sb.Append("LTL Account Number: ").Append(this.LTLAccountNumber).Append("\n");
            return sb.ToString();
        }
        #endregion
    }

}
