/*
 * Describes one package: weight, count, dimensions, declared value, references and per-package
 * special services. The constructor sets zero weight and value, a count of one, fresh child
 * objects and empty tracking strings, so a new package has no null members.
 */
using System;
using PriraVik.BusinessObjects.Shipping;
using System.Xml.Serialization;

namespace PriraVik.Desktop.Link.CSharpActions.Shipping
{
	public class Package
	{
		public decimal? Weight { get; set; }
		public int NumberOfPackages { get; set; }
		public Dimensions Dimensions { get; set; }
		public decimal? DeclaredValue { get; set; }
		public References References { get; set; }
		public PackageSpecialServices SpecialServices { get; set; }

		/// <summary>
		/// Set after being shipped.
		/// </summary>
		public String TrackingNumber { get; set; }
		/// <summary>
		/// Set after being shipped.
		/// </summary>
		public String UniquePackageID { get; set; }

		public Package()
		{
			Weight = new decimal();
			NumberOfPackages = 1;
			Dimensions = new Dimensions();
			DeclaredValue = new decimal();
			References = new References();
			SpecialServices = new PackageSpecialServices();
			TrackingNumber = "";
			UniquePackageID = "";
		}
	}
}
