/*
 * Holds a package's length, width and height, each null until assigned, with the measurement unit
 * starting as inches.
 */
using PriraVik.BusinessObjects.Shipping;
using System.Xml.Serialization;

namespace PriraVik.Desktop.Link.CSharpActions.Shipping
{
	public class Dimensions
	{
		public int? Length { get; set; }
		public int? Width { get; set; }
		public int? Height { get; set; }
		public DimensionMeasurementType MeasurementType { get; set; }
		public Dimensions()
		{
			Length = null;
			Width = null;
			Height = null;
			MeasurementType = DimensionMeasurementType.IN;
		}
	}

	
}
