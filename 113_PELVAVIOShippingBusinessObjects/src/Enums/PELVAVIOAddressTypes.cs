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
			Delivery = 40,
			// Used by the address editor (082) and the address book screen (082).
			[Description("Sender Pickup Contact")]
			SenderPickupContact = 50,
			[Description("Third Party")]
			ThirdParty = 60,
			// Names 052's address popup uses for the shipment's alternate delivery and pickup
			// addresses, which the shipping screen opens as Delivery and Pickup.
			[Description("Delivery")]
			AlternateDelivery = Delivery,
			[Description("Pickup")]
			AlternatePickup = Pickup
		}
}
