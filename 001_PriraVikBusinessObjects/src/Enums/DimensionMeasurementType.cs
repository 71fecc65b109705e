using System.ComponentModel;
namespace PriraVik.BusinessObjects.Enums
{
	/// <summary>
	/// IN is 0 and therefore the default unit when none is set.
	/// </summary>
	public enum DimensionMeasurementType
	{
		[Description("Inches")]
		IN,
		[Description("Centimeters")]
		CM,
		// Further names that callers use.
		Inches,
		Inch,
		INCH,
		INCHES,
		English,
		Centimeters,
		Centimeter,
		Metric
	}
}
