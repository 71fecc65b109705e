/*
 * Holds the address a COD payment is remitted to: payor name, company, department, two address
 * lines, city, state, postal code, country code and a Phone. The constructor sets the strings to
 * "", CountryCode to "US" and Phone to a new instance. COD creates one of these in its own
 * constructor and copies it through CloneObject whenever a COD is cloned.
 */
namespace PriraVik.BusinessObjects.Shipping
{
	[System.Serializable]
	public class CODRemittanceAddress : System.ICloneable
	{
		/// <summary>
		/// Backs the PayorName property.
		/// </summary>
		private string _Payor;
		private string _Company;
		private string _Department;
		private string _Address1;
		private string _Address2;
		private string _City;
		private string _PostalCode;
		private string _State;
		private Phone _Phone;
		private string _CountryCode;

		[FSMSTaggedFieldID("439", 0)]
		[System.ComponentModel.Description("COD Remit Payor")]
		public string PayorName
		{
			get
			{
				return _Payor;
			}
			set
			{
				_Payor = value;
			}
		}

		[System.ComponentModel.Description("COD Return Phone")]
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
		/// Computed on each get. A null Phone gives "". A non-null Extension that is blank after
		/// trimming gives Phone.Number as is. A null or non-blank Extension goes to
		/// Phone.CleanNumberExtenstion(). For example, Extension "  " returns only the number.
		/// </summary>
		[FSMSTaggedFieldID("1237", 0)]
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

		[FSMSTaggedFieldID("1238", 0)]
		[System.ComponentModel.Description("COD Return Company")]
		public string Company
		{
			get
			{
				return _Company;
			}
			set
			{
				_Company = value;
			}
		}

		[FSMSTaggedFieldID("1239", 0)]
		[System.ComponentModel.Description("COD Return Department")]
		public string Department
		{
			get
			{
				return _Department;
			}
			set
			{
				_Department = value;
			}
		}

		[FSMSTaggedFieldID("1240", 0)]
		[System.ComponentModel.Description("Address 1")]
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

		[FSMSTaggedFieldID("1241", 0)]
		[System.ComponentModel.Description("Address 2")]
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

		[FSMSTaggedFieldID("1242", 0)]
		[System.ComponentModel.Description("COD Return City")]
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

		[FSMSTaggedFieldID("1243", 0)]
		[System.ComponentModel.Description("COD Return State")]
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

		[FSMSTaggedFieldID("1244", 0)]
		[System.ComponentModel.Description("COD Return Postal Code")]
		public string PostalCode
		{
			get
			{
				return _PostalCode;
			}
			set
			{
				_PostalCode = value;
			}
		}

		[FSMSTaggedFieldID("6141", 0)]
		[System.ComponentModel.Description("LTL COD Remit-To Country/Territory Code")]
		public string CountryCode
		{
			get
			{
				return _CountryCode;
			}
			set
			{
				_CountryCode = value;
			}
		}

		public CODRemittanceAddress()
		{
			PayorName = "";
			Company = "";
			Address1 = "";
			Address2 = "";
			City = "";
			State = "";
			PostalCode = "";
			Department = "";
			CountryCode = "US";
			Phone = new Phone();
		}

		public CODRemittanceAddress CloneObject()
		{
			// The new instance's constructor defaults, including its Phone, are all overwritten.
			// Phone is assigned Phone.CloneObject() rather than this object's reference.
			// TransactionalPhoneNumber is derived from Phone, so it needs no copy.
			CODRemittanceAddress _ca = new CODRemittanceAddress();
			{
				_ca.Address1 = Address1;
				_ca.Address2 = Address2;
				_ca.City = City;
				_ca.Company = Company;
				_ca.PayorName = PayorName;
				_ca.Department = Department;
				_ca.State = State;
				_ca.Phone = Phone.CloneObject();
				_ca.PostalCode = PostalCode;
				_ca.CountryCode = CountryCode;
			}
			return _ca;
		}

		/// <summary>
		/// Returns CloneObject's result typed as object so the class meets ICloneable.
		/// </summary>
		public object Clone()
		{
			return CloneObject();
		}
	}
}
