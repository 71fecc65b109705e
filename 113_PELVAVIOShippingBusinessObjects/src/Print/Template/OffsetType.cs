/*
 * Three offset kinds: None at 0, then Label and Extended.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
		[Serializable]
		public enum OffsetType
		{		  
			  None,
			  Label,
			  Extended
		}
}
