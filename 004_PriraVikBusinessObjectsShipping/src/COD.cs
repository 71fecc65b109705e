/*
 * Describes the cash-on-delivery special service on top of SpecialServicesBaseObject, passing
 * "COD" to its constructor. It holds the amount, collection type, remittance address, added
 * freight charges, preassigned tracking and form IDs, and LTL payor settings. The CODFlag and ECOD
 * setters keep the two flags exclusive, because setting either one to true clears the other;
 * setting ECOD to true also sets IsEnabled. One stored CollectionType is exposed through three
 * read-only views for Express, LTL and Ground. CloneObject copies everything in an order that
 * respects those setter side effects.
 */
using System.Text;

namespace PriraVik.BusinessObjects.Shipping
{
	[System.Serializable]
	public class COD : SpecialServicesBaseObject
	{
		private CODCollectionType _CollectionType;
		private CODRemittanceAddress _RemittanceAddress;
		private bool _CODFlag;
		private bool _ECOD;
		private CODAddFreightCharges _CODAddedFreightCharges;
		private decimal _Amount;
		private string _PreAssignedTrackingNumber;
		private string _PreAssignedFormID;
		private bool _AccumulateShippingChgs;
		private bool _LTLCODRemitPayorFlag;
		private CODFeePayorLTL _LTLCODFeePayor;

		[FSMSTaggedFieldID("27", 0)]
		[System.ComponentModel.Description("COD Flag")]
		public new bool CODFlag
		{
			get
			{
				return _CODFlag;
			}
			// Setting true forces ECOD to false; setting false changes nothing else. ECOD's setter
			// touches CODFlag only when it is given true, so this call cannot loop back here.
			set
			{
				_CODFlag = value;
				if (value)
				{
					ECOD = false;
				}
			}
		}

		[FSMSTaggedFieldID("54", 0)]
		[System.ComponentModel.Description("Express Collection Type")]
		public CODCollectionTypeExpress ExpressCollectionType
		{
			// Maps only ExpressCashiersCheck and ExpressCompanyCheck. An LTL, Ground or None
			// collection type reads as CODCollectionTypeExpress.None, and the LTL and Ground views
			// below apply the same rule to their own groups.
			get
			{
				switch (_CollectionType)
				{
					case CODCollectionType.ExpressCashiersCheck:
						return CODCollectionTypeExpress.CashiersCheck;
					case CODCollectionType.ExpressCompanyCheck:
						return CODCollectionTypeExpress.CompanyCheck;
					default:
						break;
				}

				return CODCollectionTypeExpress.None;
			}
		}

		[FSMSTaggedFieldID("3000", 0)]  
		[System.ComponentModel.Description("LTL Collection Type")]
		public CODCollectionTypeLTL LTLCollectionType
		{
			get
			{
				switch (_CollectionType)
				{
					case CODCollectionType.LTLCertifiedFunds:
						return CODCollectionTypeLTL.LTLCertifiedFunds;
					case CODCollectionType.LTLCompanyCheck:
						return CODCollectionTypeLTL.LTLCompanyCheck;
					case CODCollectionType.LTLPersonalCheck:
						return CODCollectionTypeLTL.LTLPersonalCheck;
					default:
						return CODCollectionTypeLTL.None;
				}

			}
		}

		/// <summary>
		/// Carries the same tagged field ID as LTLCollectionType.
		/// </summary>
		[FSMSTaggedFieldID("3000", 0)]  
		[System.ComponentModel.Description("Ground Collection Type")]
		public CODCollectionTypeGround GroundCollectionType
		{
			get
			{
				switch (_CollectionType)
				{
					case CODCollectionType.GroundAnyPaymentType:
						return CODCollectionTypeGround.AnyPaymentType;
					case CODCollectionType.GroundCurrency:
						return CODCollectionTypeGround.Currency;
					case CODCollectionType.GroundGuaranteedFunds:
						return CODCollectionTypeGround.GuaranteedFunds;
					default:
						return CODCollectionTypeGround.None;
				}
			}
		}


		/// <summary>
		/// The single stored value behind all three typed views; it has no tagged field ID of its
		/// own.
		/// </summary>
		public CODCollectionType CollectionType
		{
			get
			{
				return _CollectionType;
			}
			set
			{
				_CollectionType = value;
			}
		}

		[System.ComponentModel.Description("Remittance Address")]
		public CODRemittanceAddress RemittanceAddress
		{
			get
			{
				return _RemittanceAddress;
			}
			set
			{
				_RemittanceAddress = value;
			}
		}

		[FSMSTaggedFieldID("3014", 0)]
		[System.ComponentModel.Description("Electronic COD")]
		public new bool ECOD
		{
			get
			{
				return _ECOD;
			}
			// Setting true enables the service and clears CODFlag; setting false leaves IsEnabled
			// and CODFlag as they were. Clearing CODFlag through its setter does not call back
			// here, because CODFlag touches ECOD only when it is set to true.
			set
			{
				_ECOD = value;
				if (value)
				{
					IsEnabled = true;
					CODFlag = false;
				}
			}
		}

		[FSMSTaggedFieldID("186", 0)]
		[System.ComponentModel.Description("Additional Freight Charges")]
		public CODAddFreightCharges CODAddedFreightCharges
		{
			get
			{
				return _CODAddedFreightCharges;
			}
			set
			{
				_CODAddedFreightCharges = value;
			}
		}

		[FSMSTaggedFieldID("53", 2)]
		[System.ComponentModel.Description("Amount")]
		public decimal Amount
		{
			get
			{
				return _Amount;
			}
			set
			{
				_Amount = value;
			}
		}

		[FSMSTaggedFieldID("1224", 0)]
		[System.ComponentModel.Description("Preassigned Tracking Number")]
		public string PreAssignedTrackingNumber
		{
			get
			{
				return _PreAssignedTrackingNumber;
			}
			set
			{
				_PreAssignedTrackingNumber = value;
			}
		}

		[FSMSTaggedFieldID("1225", 0)]
		[System.ComponentModel.Description("Preassigned Form ID")]
		public string PreAssignedFormID
		{
			get
			{
				return _PreAssignedFormID;
			}
			set
			{
				_PreAssignedFormID = value;
			}
		}

		[FSMSTaggedFieldID("1593", 0)]
		[System.ComponentModel.Description("Accumulate Shipping Chgs")]
		public bool AccumulateShippingChgs
		{
			get
			{
				return _AccumulateShippingChgs;
			}
			set
			{
				_AccumulateShippingChgs = value;
			}
		}

		[FSMSTaggedFieldID("6103", 0)]
		public bool LTLCODRemitPayorFlag
		{
			get
			{
				return _LTLCODRemitPayorFlag;
			}
			set
			{
				_LTLCODRemitPayorFlag = value;
			}
		}

		[FSMSTaggedFieldID("6104", 0)]
		[System.ComponentModel.Description("LTL COD Fee Payor")]
		public CODFeePayorLTL LTLCODFeePayor
		{
			get
			{
				return _LTLCODFeePayor;
			}
			set
			{
				_LTLCODFeePayor = value;
			}
		}

		/// <summary>
		/// CODFlag is copied after ECOD, so the copy keeps the source's value of both flags.
		/// IsEnabled is assigned after ECOD, so the
		/// source's IsEnabled overrides the true that ECOD sets.
		/// </summary>
		public COD CloneObject()
		{
			COD _cod = new COD();
			{
				_cod.Amount = this.Amount;
				_cod.CODAddedFreightCharges = this.CODAddedFreightCharges;
				_cod.CollectionType = this.CollectionType;
				// Example: for a source with ECOD true and CODFlag false, this line sets ECOD
				// true, CODFlag false and IsEnabled true, and the next line assigns false and
				// changes nothing. For a source with CODFlag true and ECOD false, this line does
				// nothing, and the next one keeps ECOD false.
				_cod.ECOD = this.ECOD;
				_cod.CODFlag = this.CODFlag;
				_cod.PreAssignedTrackingNumber = PreAssignedTrackingNumber;
				_cod.PreAssignedFormID = this.PreAssignedFormID;
				_cod.AccumulateShippingChgs = this.AccumulateShippingChgs;
				// RemittanceAddress is assigned its own CloneObject result, so the copy does not
				// hold the source's address reference.
				_cod.RemittanceAddress = this.RemittanceAddress.CloneObject();
				_cod.IsEnabled = this.IsEnabled;
				_cod.LTLCODFeePayor = this.LTLCODFeePayor;
				_cod.LTLCODRemitPayorFlag = this.LTLCODRemitPayorFlag;
			}
			return _cod;
		}

		public new object Clone()
		{
			return CloneObject();
		}

		/// <summary>
		/// A new COD ends with CODFlag true, ECOD false, no collection type, a zero amount and its
		/// own empty remittance address.
		/// </summary>
		public COD()
			: base("COD")
		{
			Amount = 0;
			CollectionType = CODCollectionType.None;
			RemittanceAddress = new CODRemittanceAddress();
			ECOD = false;
			CODFlag = true;
			CODAddedFreightCharges = CODAddFreightCharges.None;
			PreAssignedTrackingNumber = "";
			PreAssignedFormID = "";
			AccumulateShippingChgs = false;
			LTLCODFeePayor = CODFeePayorLTL.NONE;
			LTLCODRemitPayorFlag = false;
		}

		/// <summary>
		/// The "Address:" header is followed directly by the preassigned fields. The remittance
		/// address lines come after the LTL fee payor line, each prefixed with a tab.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append(" **** COD OBJECT **** ").Append("\n");
			sb.Append("Amount: ").Append(Amount.ToString()).Append("\n");
			sb.Append("Collection Type: ").Append(CollectionType.ToString()).Append("\n");
			sb.Append("ECOD: ").Append(ECOD.ToString()).Append("\n");
			sb.Append("COD Added Freight Charges: ").Append(CODAddedFreightCharges.ToString()).Append("\n");
			sb.Append("Address: ").Append("\n");
			sb.Append("PreAssigned Trk#: ").Append(PreAssignedTrackingNumber.ToString()).Append("\n");
			sb.Append("PreAssigned Form ID: ").Append(PreAssignedFormID.ToString()).Append("\n");
			sb.Append("Accumulate Shipping Chgs: ").Append(AccumulateShippingChgs.ToString()).Append("\n");
			sb.Append("LTL COD Fee Payor: ").Append(LTLCODFeePayor.ToString()).Append("\n");
			// Any exception while formatting the remittance address, such as one from a null
			// RemittanceAddress, is swallowed so that base.ToString() is still appended.
			// CODRemittanceAddress does not override ToString, so this normally yields a single
			// line holding its type name.
			try
			{
				string[] lines = RemittanceAddress.ToString().Split(new string[] { "\n" }, System.StringSplitOptions.None);
				foreach (string s in lines)
				{
					sb.Append("\t").Append(s).Append("\n");
				}
			}
			catch (System.Exception)
			{

			}

			sb.Append(base.ToString());
			return sb.ToString();
		}
	}
}
