/*
 * Carries a package's hazardous-material details: contact strings, a print flag and an item list,
 * all started empty or false so that no member of a new instance is null.
 */
using System;
using System.Collections.Generic;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using System.Xml.Serialization;

namespace PriraVik.Desktop.Link.CSharpActions.Shipping
{
	public class Hazardous
	{
		public string Telephone { get; set; }
		public string OfferorName { get; set; }
		public string SignatoryName { get; set; }
		public Boolean PrintOP900 { get; set; }
		public string PackageQuantityAndType { get; set; }
		public List<HazardousItem> Items { get; set; }

		public Hazardous()
		{
			Telephone = "";
			OfferorName = "";
			SignatoryName = "";
			PrintOP900 = false;
			PackageQuantityAndType = "";
			Items = new List<HazardousItem>();
		}
	}
}
