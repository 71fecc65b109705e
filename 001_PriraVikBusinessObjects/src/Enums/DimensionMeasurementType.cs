/*
 * Two length units, IN as 0 and CM as 1, each with a display Description; every other name here is
 * an alias of one of these two values.
 */
using System.ComponentModel;
namespace PriraVik.BusinessObjects.Enums
{
	public enum DimensionMeasurementType
	{
		[Description("Inches")]
		IN,
		[Description("Centimeters")]
		CM,
		// Further names that callers use.
		[Description("Inches")]
		Inches = IN,
		[Description("Inches")]
		Inch = IN,
		[Description("Inches")]
		INCH = IN,
		[Description("Inches")]
		INCHES = IN,
		[Description("Inches")]
		English = IN,
		[Description("Centimeters")]
		Centimeters = CM,
		[Description("Centimeters")]
		Centimeter = CM,
		[Description("Centimeters")]
		Metric = CM,
	}
}
