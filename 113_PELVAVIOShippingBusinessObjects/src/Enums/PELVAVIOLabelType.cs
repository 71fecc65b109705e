namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
		/// <summary>
		/// Every member maps to EDI code I5; only the PELVAVIO conversion code tells them apart.
		/// </summary>
		public enum PELVAVIOLabelType 
		{
			[PELVAVIOConversion("")]
			[TNTEDIConversion("I5")]
			NONE,
			[PELVAVIOConversion("PS")]
			[TNTEDIConversion("I5")]
			ExpressLabel,
			[PELVAVIOConversion("ED")]
			[TNTEDIConversion("I5")]
			AddressLabel,
			// Names 052's screens use.
			[PELVAVIOConversion("PS")]
			[TNTEDIConversion("I5")]
			RegularBarcode = ExpressLabel,
			[PELVAVIOConversion("ED")]
			[TNTEDIConversion("I5")]
			PELVAVIODocument = AddressLabel
		}

}
