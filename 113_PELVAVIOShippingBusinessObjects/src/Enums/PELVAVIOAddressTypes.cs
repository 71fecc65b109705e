using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
		/// <summary>
		/// NONE is shown as All, and the remaining types are spaced ten apart.
		/// </summary>
		public enum PELVAVIOAddressTypes 
		{
			[DropDownDisplay("All")]
			[Description("All")]
			NONE = 0,
			[Description("Sender")]
			Sender = 10,
			[Description("Receiver")]
			Receiver = 20,
			[Description("Pickup")]
			Pickup = 30,
			[Description("Delivery")]
			Delivery = 40
		}
}
