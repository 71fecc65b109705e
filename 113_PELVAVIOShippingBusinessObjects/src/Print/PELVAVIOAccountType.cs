using System;

namespace PELVAVIO.Shipping.BusinessObjects.Print
{
		/// <summary>
		/// The positional values here differ from Enums.PELVAVIOAccountType (UK_National is 2 here
		/// and 10 there), so convert between them by name.
		/// </summary>
		[Serializable]
		public enum PELVAVIOAccountType
		{
				None,
				ExpressInternationalGL,
				UK_National,
				German_Domestic,
				Italian_Domestic,
				French_Domestic
		}
}
