/*
 * Exposes a single constant that names this business-objects module.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
		[Serializable]
		public static class ModuleName
		{
			public const string Name = "PELVAVIO Business Objects";
		}
}
