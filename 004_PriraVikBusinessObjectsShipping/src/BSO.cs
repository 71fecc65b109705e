/*
 * Holds a broker's details for a shipment: an enable flag, broker name and company, account
 * number, broker ID, address fields, email, and three Phone values for telephone, fax and pager,
 * plus trade-networks fields. The Transactional properties flatten those Phone values into plain
 * strings and return "" whenever the Phone or its Number is null. The constructor sets every
 * string to "", every Phone to a new instance, both flags to false and the payment type to NONE.
 * CloneObject copies the stored fields and clones the Phone values, Clone wraps it for ICloneable,
 * and ToString gives a short summary.
 */
namespace PriraVik.BusinessObjects.Shipping
{
	[System.Serializable]
	public class BSO : System.ICloneable
	{
		private bool _IsEnabled;
		private string _Email;
		private string _Address1;

		private string _State;

		private Phone _Phone;
		private Phone _Fax;

		private string _AccountNumber;

		/// <summary>
		/// Backs the BrokerID property; the class has no property named ID.
		/// </summary>
		private string _ID;

		private Phone _PagerNumber;
		private bool _TradeNetworksBrokerUsed;
		private PaymentTypesBSO _TradeNetworksPaymentTypes;
		private string _TradeNetworksAccountNumber;
		private string _Zip;
		private string _Country;
		private string _Address2;
		private string _City;
		private string _BrokerCompany;
		private string _BrokerName;

		[FSMSTaggedFieldID("1174", 0)]
		[System.ComponentModel.Description("BSOFlag")]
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
		[FSMSTaggedFieldID("66", 0)]
		[System.ComponentModel.Description("Broker Name")]
		public string BrokerName
		{
			get
			{
				return _BrokerName;
			}
			set
			{
				_BrokerName = value;
			}
		}

		[System.ComponentModel.Description("Broker Telephone")]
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
		/// Computed on each get. It returns "" when Phone or Phone.Number is null. Otherwise it
		/// joins Number and Extension with no separator, so Number "5551234" with Extension "12"
		/// gives "555123412". A null Extension adds nothing, because string concatenation treats
		/// null as empty.
		/// </summary>
		[FSMSTaggedFieldID("67", 0)]
		[System.ComponentModel.Description("Broker Phone Number Transactional")]
		public string TransactionalPhoneNumber
		{
			get
			{
				if (this.Phone == null || this.Phone.Number == null)
				{
					return "";
				}
				else
				{
					return Phone.Number + Phone.Extension;
				}
			}
		}

		[FSMSTaggedFieldID("1179", 0)]
		[System.ComponentModel.Description("Broker Account Number")]
		public string AccountNumber
		{
			get
			{
				return _AccountNumber;
			}
			set
			{
				_AccountNumber = value;
			}
		}

		[FSMSTaggedFieldID("1180", 0)]
		[System.ComponentModel.Description("Broker Company")]
		public string BrokerCompany
		{
			get
			{
				return _BrokerCompany;
			}
			set
			{
				_BrokerCompany = value;
			}
		}

		[FSMSTaggedFieldID("1181", 0)]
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

		[FSMSTaggedFieldID("1182", 0)]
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

		[FSMSTaggedFieldID("1183", 0)]
		[System.ComponentModel.Description("City")]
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

		[FSMSTaggedFieldID("1184", 0)]
		[System.ComponentModel.Description("State")]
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

		[FSMSTaggedFieldID("1185", 0)]
		[System.ComponentModel.Description("Postal Code")]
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

		[FSMSTaggedFieldID("1186", 0)]
		[System.ComponentModel.Description("Country Code")]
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

		[FSMSTaggedFieldID("1187", 0)]
		[System.ComponentModel.Description("BrokerID")]
		public string BrokerID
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

		[System.ComponentModel.Description("Email Address")]
		public string Email
		{
			get
			{
				return _Email;
			}
			set
			{
				_Email = value;
			}
		}

		[System.ComponentModel.Description("Fax")]
		public Phone Fax
		{
			get
			{
				return _Fax;
			}
			set
			{
				_Fax = value;
			}
		}

		/// <summary>
		/// Uses only Fax.Number and leaves out any extension the Fax holds. A null Fax or a null
		/// Number gives "".
		/// </summary>
		[FSMSTaggedFieldID("1344", 0)]
		[System.ComponentModel.Description("Broker Fax Number Transactional")]
		public string TransactionalFaxNumber
		{
			get
			{
				if (Fax == null || Fax.Number == null)
				{
					return "";
				}
				else
				{
					return Fax.Number;
				}
			}
		}

		[System.ComponentModel.Description("Pager Number")]
		public Phone PagerNumber
		{
			get
			{
				return _PagerNumber;
			}
			set
			{
				_PagerNumber = value;
			}
		}

		/// <summary>
		/// Applies the same rule as TransactionalFaxNumber to PagerNumber: it returns the pager's
		/// Number, or "" when PagerNumber or its Number is null.
		/// </summary>
		[FSMSTaggedFieldID("1345", 0)]
		[System.ComponentModel.Description("Broker Fax Number Transactional")]
		public string TransactionalPagerNumber
		{
			get
			{
				if (PagerNumber == null || PagerNumber.Number == null)
				{
					return "";
				}
				else
				{
					return PagerNumber.Number;
				}
			}
		}

		[FSMSTaggedFieldID("1502", 0)]
		[System.ComponentModel.Description("Trade Networks Broker Used")]
		public bool TradeNetworksBrokerUsed
		{
			get
			{
				return _TradeNetworksBrokerUsed;
			}
			set
			{
				_TradeNetworksBrokerUsed = value;
			}
		}

		[FSMSTaggedFieldID("1503", 0)]
		[System.ComponentModel.Description("Trade Networks Account Number")]
		public string TradeNetworksAccountNumber
		{
			get
			{
				return _TradeNetworksAccountNumber;
			}
			set
			{
				_TradeNetworksAccountNumber = value;
			}
		}

		[FSMSTaggedFieldID("1546", 0)]
		[System.ComponentModel.Description("Trade Networks Payment Type")]
		public PaymentTypesBSO TradeNetworksPaymentTypes
		{
			get
			{
				return _TradeNetworksPaymentTypes;
			}
			set
			{
				_TradeNetworksPaymentTypes = value;
			}
		}


		/// <summary>
		/// Phone, Fax and PagerNumber each get their own instance, so the Transactional getters and
		/// CloneObject start from non-null Phone values. Country starts as "" here.
		/// </summary>
		public BSO()
		{
			IsEnabled = false;
			PagerNumber = new Phone();
			Email = "";
			BrokerName = "";
			BrokerCompany = "";
			Address1 = "";
			Address2 = "";
			City = "";
			State = "";
			Zip = "";
			Country = "";
			Phone = new Phone();
			Fax = new Phone();
			TradeNetworksBrokerUsed = false;
			TradeNetworksPaymentTypes = PaymentTypesBSO.NONE;
			TradeNetworksAccountNumber = "";
			AccountNumber = "";
			BrokerID = "";
		}

		public object Clone()
		{
			return CloneObject();
		}

		/// <summary>
		/// Fax, Phone and PagerNumber are cloned. The copy therefore does not share those Phone
		/// instances with this object.
		/// </summary>
		public BSO CloneObject()
		{
			// The new BSO starts with constructor defaults, and each stored field is then
			// overwritten from this object.
			BSO _b = new BSO();
			{
				_b.IsEnabled = IsEnabled;
				_b.AccountNumber = AccountNumber;
				_b.Address1 = Address1;
				_b.Address2 = Address2;
				_b.City = City;
				_b.BrokerCompany = BrokerCompany;
				_b.BrokerName = BrokerName;
				_b.Country = Country;
				_b.Email = Email;
				_b.Fax = Fax.CloneObject();
				_b.BrokerID = BrokerID;
				// When the source's PagerNumber or Phone is null, the copy gets null too,
				// replacing the new Phone its constructor created.
				_b.PagerNumber = PagerNumber == null ? null : PagerNumber.CloneObject();
				_b.Phone = Phone == null ? null : Phone.CloneObject();
				_b.State = State;
				_b.TradeNetworksAccountNumber = TradeNetworksAccountNumber;
				_b.TradeNetworksBrokerUsed = TradeNetworksBrokerUsed;
				_b.TradeNetworksPaymentTypes = TradeNetworksPaymentTypes;
				_b.Zip = Zip;
			}

			return _b;
		}

		/// <summary>
		/// Writes only the account number, the pager, the enable flag and base.ToString().
		/// PagerNumber is joined by string concatenation, so a null pager adds nothing and any
		/// other pager adds its ToString(). BSO's only base class is Object, so base.ToString()
		/// yields the fully qualified type name between the dashed lines.
		/// </summary>
		public override string ToString()
		{
			string s = "**** Broker Select Object ****\n";
			s += "Account Number: " + AccountNumber + "\n";
			s += "Pager Number: " + PagerNumber + "\n";
			s += "Is Enabled: " + IsEnabled.ToString() + "\n";
			s += "---- Address ----------\n " + base.ToString() + "\n-------------------\n";
			return s;
		}
	}

}
