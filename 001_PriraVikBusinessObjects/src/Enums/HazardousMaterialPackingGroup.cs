using System.ComponentModel;
namespace PriraVik.BusinessObjects.Enums
{
	/// <summary>
	/// NONE is 0, so the groups I, II and III are 1, 2 and 3 by position.
	/// </summary>
	public enum HazardousMaterialPackingGroup
	{
		[Description("None Selected")]
		NONE,
		[Description("I")]
		I,
		[Description("II")]
		II,
		[Description("III")]
		III,
		// Further names that callers use.
		[Description("None Selected")]
		None = NONE,
	}
}
