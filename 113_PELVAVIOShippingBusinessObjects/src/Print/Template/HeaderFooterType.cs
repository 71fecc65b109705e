/*
 * Page-selection rules for a template header or footer.
 */
using System;
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
		[Serializable]
		public enum HeaderFooterType
		{		  
			  /// <summary>
			  /// None has no Description; every other member carries one saying which pages it
			  /// prints on.
			  /// </summary>
			  None,
			  [Description("Prints on every page of the document")]
			  AllPages,
			  [Description("Only prints on the first page of the document")]
			  FirstPageOnly,
			  [Description("Only prints on the last page of the document")]
			  LastPageOnly,
			  [Description("Only prints on the even numbered pages of the document")]
			  EvenPagesOnly,
			  [Description("Only prints on the odd numbered pages of the document")]
			  OddPagesOnly
		}
}
