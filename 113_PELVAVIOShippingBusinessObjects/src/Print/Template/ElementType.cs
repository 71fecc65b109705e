/*
 * Element kinds a template can hold; the first three share positions with Print.ElementType.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
		[Serializable]
		public enum ElementType
		{
			None,
			Text,
			Line,
			Rectangle,
			Barcode_128C,
			Barcode_39,
			Barcode_PDF417,
			Combined,
			Logo,
			Region,
			Ellipse,
			Polygon
		}
}
