/*
 * Whether an amount is entered per unit (10) or as a total (20).
 */
using System;
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
		[Serializable]
		public enum EntryMethod
		{
			[Description("Unit")]
			UNIT = 10,
			[Description("Total")]
			TOTAL = 20
		}
}
