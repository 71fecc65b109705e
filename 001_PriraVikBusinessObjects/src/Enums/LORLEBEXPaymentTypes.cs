/*
 * Freight payment terms spaced in steps of 5, with NONE as 0, shown as Select.
 */
using System.ComponentModel;
namespace PriraVik.BusinessObjects.Enums
{
	public enum LORLEBEXPaymentTypes
	{
		[Description("Select")]
		NONE,
		[Description("Prepaid")]
		Prepaid = 5,
		[Description("Collect")]
		Collect = 10,
		[Description("Collect Section 7 signed")]
		CollectSection7 = 15
	}
}
