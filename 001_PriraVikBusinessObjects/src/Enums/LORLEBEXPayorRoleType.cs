/*
 * Who pays freight, numbered 5, 10 and 15, with NONE as 0, shown as Select.
 */
using System.ComponentModel;
namespace PriraVik.BusinessObjects.Enums
{
	public enum LORLEBEXPayorRoleType
	{
		[Description("Select")]
		NONE,
		[Description("Shipper")]
		Shipper = 5,
		[Description("Consignee")]
		Consignee = 10,
		[Description("Third Party")]
		ThirdParty = 15
	}
}
