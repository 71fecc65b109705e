/*
 * Converts lengths between inches and centimeters, multiplying by a fixed factor in each
 * direction.
 */
namespace PriraVik.Client.Infrastructure.Conversions
{
	public static class Length
	{		
		public static double InchToCentimeter(double inch)
		{
			return inch * 2.54;
		}
		
		public static double CentimeterToInch(double centimeter)
		{
			return centimeter * 0.393701;
		}		
	}
}
