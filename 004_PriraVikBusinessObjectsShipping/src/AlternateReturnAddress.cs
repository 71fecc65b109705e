/*
 * Holds an optional alternate return address: an enable flag, an ID, contact and company names,
 * two address lines, city, state, postal code, country and a Phone. The constructor sets every
 * string to empty except Country, which starts as "US". It also gives each object its own Phone,
 * so the getters and CloneObject can read Phone without the caller assigning one first.
 * TransactionalPhoneNumber reduces that Phone to a single string. CloneObject and Clone build a
 * copy with a cloned Phone, and ToString writes one line per field.
 */
using System.Text;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
	[System.Serializable]
	public class AlternateReturnAddress : System.ICloneable
	{
		private bool _IsEnabled;
		private string _CompanyName;
		private string _Zip;
		private string _State;
		/// <summary>
		/// Starts as a new Phone from the constructor. A setter call can still replace it with
		/// null, which TransactionalPhoneNumber turns into an empty string.
		/// </summary>
		private Shipping.Phone _Phone;
		private string _ContactName;
		private string _Country;
		private string _Address2;
		private string _City;
		private string _ID;
		private string _Address1;


		[FSMSTaggedFieldID("1586", 0)]
		[Description("Enabled")]
		public bool IsEnabled
		{
			get
			{
				return _IsEnabled;
			}
			set
			{
				_IsEnabled = value;
			}
		}

		[Description("ID")]
		public string ID
		{
			get
			{
				return _ID;
			}
			set
			{
				_ID = value;
			}
		}

		[FSMSTaggedFieldID("1485", 0)]
		[Description("Contact Name")]
		public string ContactName
		{
			get
			{
				return _ContactName;
			}
			set
			{
				_ContactName = value;
			}
		}

		[FSMSTaggedFieldID("1486", 0)]
		[Description("Company Name")]
		public string CompanyName
		{
			get
			{
				return _CompanyName;
			}
			set
			{
				_CompanyName = value;
			}
		}

		[FSMSTaggedFieldID("1487", 0)]
		[Description("Address 1")]
		public string Address1
		{
			get
			{
				return _Address1;
			}
			set
			{
				_Address1 = value;
			}
		}

		[FSMSTaggedFieldID("1488", 0)]
		[Description("Address 2")]
		public string Address2
		{
			get
			{
				return _Address2;
			}
			set
			{
				_Address2 = value;
			}
		}


		[FSMSTaggedFieldID("1489", 0)]
		[Description("City")]
		public string City
		{
			get
			{
				return _City;
			}
			set
			{
				_City = value;
			}
		}

		[FSMSTaggedFieldID("1490", 0)]
		[Description("State Code")]
		public string State
		{
			get
			{
				return _State;
			}
			set
			{
				_State = value;
			}
		}

		[FSMSTaggedFieldID("1491", 0)]
		[Description("Postal Code")]
		public string Zip
		{
			get
			{
				return _Zip;
			}
			set
			{
				_Zip = value;
			}
		}
		[FSMSTaggedFieldID("1585", 0)]
		[Description("Country/Territory")]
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

		[Description("Telephone")]
		public Phone Phone
		{
			get
			{
				return _Phone;
			}
			set
			{
				_Phone = value;
			}
		}

		/// <summary>
		/// Read-only and computed on each get, so CloneObject has nothing to copy for it. A null
		/// Phone gives "". An Extension that is non-null but only whitespace, such as "  ", gives
		/// Phone.Number unchanged. Every other case, including a null Extension or one like "12",
		/// goes to Phone.CleanNumberExtenstion().
		/// </summary>
		[FSMSTaggedFieldID("1492", 0)]
		public string TransactionalPhoneNumber
		{
			get
			{
				if (this.Phone == null)
				{
					return "";
				}
				else if (this.Phone.Extension != null
							&& this.Phone.Extension.Trim() == "")
				{
					return this.Phone.Number;
				}
				else
				{
					return this.Phone.CleanNumberExtenstion();
				}
			}
		}

		/// <summary>
		/// IsEnabled starts false, so a new address stays off until a caller turns it on.
		/// </summary>
		public AlternateReturnAddress()
			: base()
		{
			this.IsEnabled = false;
			ID = "";
			CompanyName = "";
			ContactName = "";
			Address1 = "";
			Address2 = "";
			City = "";
			State = "";
			Zip = "";
			Country = "US";
			Phone = new Phone();
		}
		/// <summary>
		/// Returns a deep copy of this address
		/// </summary>
		public AlternateReturnAddress CloneObject()
		{
			// The new instance first gets the constructor defaults, including its own Phone. Each
			// value is then overwritten from this object, and Phone is assigned
			// Phone.CloneObject() rather than this object's Phone reference.
			AlternateReturnAddress _clone = new AlternateReturnAddress();
			{
				_clone.Address1 = Address1;
				_clone.Address2 = Address2;
				_clone.City = City;
				_clone.CompanyName = CompanyName;
				_clone.ContactName = ContactName;
				_clone.Country = Country;
				_clone.ID = ID;
				_clone.IsEnabled = IsEnabled;
				_clone.Phone = Phone.CloneObject();
				_clone.State = State;
				_clone.Zip = Zip;
			}
			return _clone;
		}

		/// <summary>
		/// Returns a deep copy of this address
		/// </summary>
		public object Clone()
		{
			// Meets ICloneable by returning CloneObject's result typed as object. Callers that
			// need the concrete type can call CloneObject directly.
			return CloneObject();
		}

		/// <summary>
		/// Dumps the information about the alternate return address to a string
		/// for debugging
		/// </summary>
		public override string ToString()
		{
			// ID is not written. Each field goes on its own line ending in "\n", and the telephone
			// line uses Phone.ToString().
			StringBuilder sb = new StringBuilder();

			sb.Append("**** Alternate Address Object *****\n");
			sb.Append("Is Enabled: ").Append(IsEnabled.ToString()).Append("\n");
			sb.Append("Contact: ").Append(ContactName).Append("\n");
			sb.Append("Company: ").Append(CompanyName).Append("\n");
			sb.Append("Address 1: ").Append(Address1).Append("\n");
			sb.Append("Address 2: ").Append(Address2).Append("\n");
			sb.Append("City: ").Append(City).Append("\n");
			sb.Append("State: ").Append(State).Append("\n");
			sb.Append("Zip: ").Append(Zip).Append("\n");
			sb.Append("Country: ").Append(Country).Append("\n");
			sb.Append("Phone: ").Append(Phone.ToString()).Append("\n");
			return sb.ToString();
		}
	}
}
