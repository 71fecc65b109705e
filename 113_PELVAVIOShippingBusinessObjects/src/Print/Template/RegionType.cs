/*
 * Kinds of template region: repetitive, iterative or totals, with None as the default.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
		[Serializable]
		public enum RegionType
		{
			None,
			Repetitive,
			Iterative,
			Totals
		}
}
