using System.ComponentModel;
namespace PriraVik.BusinessObjects.Enums
{
	/// <summary>
	/// NONE is 0; the options use 2 and 4, which are not consecutive values.
	/// </summary>
	public enum PriraVikFreightGuarnteedServiceTypes
	{
		[Description("None")]
		NONE,
		[Description("Close of Business Day")]
		CloseOfBusinessDay = 2,
		[Description("A.M. Delivery")]
		AMDelivery = 4,
		// Further names that callers use.
		None = 5,
		NOT_APPLICABLE = 6,
		PRIRAVIK_1_DAY_FREIGHT = 7,
		PRIRAVIK_2_DAY_AM = 8,
		PRIRAVIK_2_DAY_FREIGHT = 9
	}
}
