/*
 * Guaranteed freight service options, NONE 0, CloseOfBusinessDay 2 and AMDelivery 4, plus aliases
 * for product names.
 */
using System.ComponentModel;
namespace PriraVik.BusinessObjects.Enums
{
	public enum PriraVikFreightGuarnteedServiceTypes
	{
		[Description("None")]
		NONE,
		[Description("Close of Business Day")]
		CloseOfBusinessDay = 2,
		[Description("A.M. Delivery")]
		AMDelivery = 4,
		// Further names that callers use.
		[Description("None")]
		None = NONE,
		[Description("None")]
		NOT_APPLICABLE = NONE,
		/// <summary>
		/// The one-day freight name maps to NONE, so it carries no guaranteed option.
		/// </summary>
		[Description("None")]
		PRIRAVIK_1_DAY_FREIGHT = NONE,
		[Description("A.M. Delivery")]
		PRIRAVIK_2_DAY_AM = AMDelivery,
		[Description("Close of Business Day")]
		PRIRAVIK_2_DAY_FREIGHT = CloseOfBusinessDay
	}
}
