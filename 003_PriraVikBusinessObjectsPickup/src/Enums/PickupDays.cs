/*
 * Lists pickup-day choices, each with a display label in a DescriptionAttribute, including a
 * placeholder for no selection.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Pickup.Enums
{
	public enum PickupDays
	{
		/// <summary>
		/// None is -1, so Today becomes 0 and each later member's value equals its day offset, e.g.
		/// Tomorrow is 1 and Ten_Bussiness_Days is 10.
		/// </summary>
		[Description("Select")]
		None = -1,
		[Description("Today")]
		Today,
		[Description("Tomorrow")]
		Tomorrow,
		[Description("2 Business Days")]
		Two_Bussiness_Days,
		[Description("3 Business Days")]
		Three_Bussiness_Days,
		[Description("4 Business Days")]
		Four_Bussiness_Days,
		[Description("5 Business Days")]
		Five_Bussiness_Days,
		[Description("6 Business Days")]
		Six_Bussiness_Days,
		[Description("7 Business Days")]
		Seven_Bussiness_Days,
		[Description("8 Business Days")]
		Eight_Bussiness_Days,
		[Description("9 Business Days")]
		Nine_Bussiness_Days,
		[Description("10 Business Days")]
		Ten_Bussiness_Days


	}
}
