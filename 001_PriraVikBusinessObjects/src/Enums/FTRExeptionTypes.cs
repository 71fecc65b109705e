/*
 * Choices of FTR exception with no EEI: NONE first (0, shown as Select), then twenty members
 * numbered 1 to 20 by position. The numbers are implicit, so inserting a member shifts every later
 * one.
 */
using System.ComponentModel;
namespace PriraVik.BusinessObjects.Enums
{
	public enum FTRExeptionTypes
	{
		[Description("Select")]
		NONE,
		/// <summary>
		/// Names replace dots with underscores and drop parentheses; this name also leaves out the
		/// label's (d)(2), so only the Description carries the full section.
		/// </summary>
		[Description("NO EEI 30.2(d)(2)")]
		NO_EEI_30_2,
		[Description("NO EEI 30.36")]
		NO_EEI_30_36,
		[Description("NO EEI 30.37(a)")]
		NO_EEI_30_37a,
		[Description("NO EEI 30.37(e)")]
		NO_EEI_30_37e,
		[Description("NO EEI 30.37(f)")]
		NO_EEI_30_37f,
		[Description("NO EEI 30.37(g)")]
		NO_EEI_30_37g,
		[Description("NO EEI 30.37(h)")]
		NO_EEI_30_37h,
		[Description("NO EEI 30.37(i)")]
		NO_EEI_30_37i,
		[Description("NO EEI 30.37(j)")]
		NO_EEI_30_37j,
		[Description("NO EEI 30.37(k)")]
		NO_EEI_30_37k,
		[Description("NO EEI 30.37(o)")]
		NO_EEI_30_37o,
		[Description("NO EEI 30.37(q)")]
		NO_EEI_30_37q,
		[Description("NO EEI 30.37(r)")]
		NO_EEI_30_37r,
		[Description("NO EEI 30.37(s)")]
		NO_EEI_30_37s,
		[Description("NO EEI 30.37(t)")]
		NO_EEI_30_37t,
		[Description("NO EEI 30.39")]
		NO_EEI_30_39,
		[Description("NO EEI 30.40(a)")]
		NO_EEI_30_40a,
		[Description("NO EEI 30.40(b)")]
		NO_EEI_30_40b,
		[Description("NO EEI 30.40(c)")]
		NO_EEI_30_40c,
		[Description("NO EEI 30.40(d)")]
		NO_EEI_30_40d
	}
}
