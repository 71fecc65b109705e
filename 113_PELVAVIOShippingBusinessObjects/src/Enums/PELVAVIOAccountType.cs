using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
		/// <summary>
		/// Conversion codes differ in length (D, 010, G). Only UK_National and
		/// ExpressInternationalGL carry drop-down text.
		/// </summary>
		public enum PELVAVIOAccountType 
		{
            [PELVAVIOConversion("")]
            NONE = 0,

            [PELVAVIOConversion("D")]
            [Description("Express Domestic")]
            ExpressDomesticGL = 5,

            [PELVAVIOConversion("010")]
            [DropDownDisplay("UK National")]
            [Description("UK National")]
            UK_National = 10,

			[PELVAVIOConversion("G")]
			[DropDownDisplay("PELVAVIO Standard")]
			[Description("PELVAVIO Standard")]
			ExpressInternationalGL = 15,

			// Read by the EDI upload (089): SMS numbers go out for Mexico accounts in division C.
			Mexico = 20,

			// Offered by the address editor (082).
			[Description("PELVAVIO Click Account")]
			PELVAVIOClickAccount = 25,
			// Names 052's screens use.
			DHL = 26,
			Import = 27
		}
}
