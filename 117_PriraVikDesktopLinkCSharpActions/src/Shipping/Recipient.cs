using System;
using PriraVik.BusinessObjects.Shipping;
using System.Xml.Serialization;

namespace PriraVik.Desktop.Link.CSharpActions.Shipping
{
	/// <summary>
	/// Recipient address. Strings default to empty, the country to "US", and residential to false.
	/// </summary>
	public class Recipient
	{
		string _ContactName;
		/// <summary>
		/// Contact Name
		/// </summary>
		public string ContactName
		{
			get { return _ContactName; }
			set { _ContactName = value; }
		}

		string _CompanyName;
		/// <summary>
		/// Company Name
		/// </summary>
		public string CompanyName
		{
			get { return _CompanyName; }
			set { _CompanyName = value; }
		}

		string _Address1;
		/// <summary>
		/// Address - Line 1
		/// </summary>
		public string Address1
		{
			get { return _Address1; }
			set { _Address1 = value; }
		}
		string _Address2;
		/// <summary>
		/// Address - Line 2
		/// </summary>
		public string Address2
		{
			get { return _Address2; }
			set { _Address2 = value; }
		}

		string _PostalCode;
		/// <summary>
		/// Address - Postal Code
		/// </summary>
		public string PostalCode
		{
			get { return _PostalCode; }
			set { _PostalCode = value; }
		}

		string _City;
		/// <summary>
		/// Address - City
		/// </summary>
		public string City
		{
			get { return _City; }
			set { _City = value; }
		}

		Boolean _Residential;
		/// <summary>
		/// Indicates if the destination is a business or residence
		/// </summary>
		public Boolean Residential
		{
			get { return _Residential; }
			set { _Residential = value; }
		}
		string _PhoneNumber;
		/// <summary>
		/// The phone number for the recipient
		/// </summary>
		public string PhoneNumber
		{
			get { return _PhoneNumber; }
			set { _PhoneNumber = value; }
		}
		string _LocationNumber;
		/// <summary>
		/// The location number for the destination (NOT SMARTPOST)
		/// </summary>
		public string LocationNumber
		{
			get { return _LocationNumber; }
			set { _LocationNumber = value; }
		}
		TaxID _TaxID;
		/// <summary>
		///  6.11.4 TIN - The shippers tax identification number
		/// </summary>
		public TaxID TaxID
		{
			get { return _TaxID; }
			set { _TaxID = value; }
		}

		string _Country;
		/// <summary>
		/// Address - Country Code
		/// </summary>
		public string Country
		{
			get { return _Country; }
			set { _Country = value; }
		}
		string _State;
		/// <summary>
		/// Address - State Code (only required if >postal code will not determine state
		/// </summary>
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
