using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PriraVik.BusinessObjects.Shipping
{
	#region Class Enum RateType
	/// <summary>
	/// Defines Enumeration RateType.
	/// </summary>
	/// <remarks>
	/// This Enum can be uses list PRIRAVIK_PAY_TYPE from PriraVikShipping dataBase.It can be use for many scenarios you need Payment Type
	/// </remarks>
	public enum RateType
	{
		/// <remarks>
		/// PAYOR_ACCOUNT_PACKAGE (Primary database enum value="1")
		/// </remarks>
		#region Member Discount
		[FSMSEnumValue("1"), DropDownDisplay("Discount Rates"), Description("Discount Rates")]
		Discount = 0,
		#endregion Member Discount
		#region Member ListDiscount
		/// <remarks>
		/// PAYOR_LIST_PACKAGE (Primary database enum value="2")
		/// </remarks>
		[FSMSEnumValue("2"), DropDownDisplay("List and Discount Rates"), Description("List and Discount Rates")]
		ListDiscount,
		#endregion Member ListDiscount

		#region Member NoShipTime
		/// <remarks>
		/// PAYOR_MULTIWEIGHT (Primary database enum value="3")
		/// </remarks>
		[FSMSEnumValue("3"), DropDownDisplay("No Sip-Time Rates"), Description("No Ship-Time Rates")]
		NoShipTime,
		#endregion Member NoShipTime

		#region Member DiscountListAlternative
		/// <remarks>
		/// PAYOR_ACCOUNT_SHIPMENT (Primary database enum value="4")
		/// </remarks>
		[FSMSEnumValue("4"), DropDownDisplay("Discount, List and Alternative Rates"), Description("Discount, List and Alternative Rates")]
		DiscountListAlternative,
		#endregion Member DiscountListAlternative

		#region Member DiscountAlternative
		/// <remarks>
		/// PAYOR_LIST_SHIPMENT (Primary database enum value="5")
		/// </remarks>
		[FSMSEnumValue("5"), DropDownDisplay("Discount and Alternative Rates"), Description("Discount and Alternative Rates")]
		DiscountAlternative,
		#endregion Member DiscountAlternative
	}
	#endregion RateType
}
