/*
 * Who receives an e-mail notification: BROKER 0, OTHER 1, RECIPIENT 2, SHIPPER 3, with SENDER an
 * alias of SHIPPER's 3.
 */
using System.ComponentModel;
namespace PriraVik.BusinessObjects.Enums
{
	public enum EMailNotificationRecipientType
	{
		[Description("Broker")]
		BROKER,
		[Description("Other")]
		OTHER,
		[Description("Recipient")]
		RECIPIENT,
		[Description("Shipper")]
		SHIPPER,
		// Further names that callers use.
		[Description("Shipper")]
		SENDER = SHIPPER,
	}
}
