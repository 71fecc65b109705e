/*
 * Names the fields a search can filter on, numbered 0 to 18, with display text in each
 * Description; the five alias names at the end reuse numbers already taken.
 */
using PriraVik.BusinessObjects.Shipping;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum SearchType
    {
        [Description("None")]
        None,
        [Description("Status")]
        Status,
        [Description("Confirmation Code")]
        ConfirmationCode,
        [Description("Location")]
        Location,
        [Description("Company")]
        Company,
        [Description("Contact")]
        Contact,
        [Description("Address 1")]
        Address1,
        [Description("City")]
        City,
        [Description("State")]
        State,
        [Description("Postal Code")]
        Zip,
        [Description("Country or Territory")]
        Country,
        [Description("Account No.")]
        Account,
        [Description("Pickup Date")]
        PickupDate,
        [Description("Process Time")]
        ProcessTime,
        [Description("User Name")]
        UserName,
        [Description("User ID")]
        UserID,
        [Description("Group ID")]
        GroupID,
        [Description("Carrier Code")]
        CarrierCode,
        [Description("Service")]
        Service,
        // Names the pickups data provider (024) uses for the same fields.
        User = UserID,
        /// <summary>
        /// Carrier shares 17 with CarrierCode; for a value with two names, Enum.ToString may return
        /// either one, and the aliases carry no Description of their own.
        /// </summary>
        Carrier = CarrierCode,
        Street = Address1,
        PostalCode = Zip,
        /// <summary>
        /// ProcessDate is 13, so a member appended below it without a value would get 14 and become
        /// an alias of UserName; give any new member an explicit number.
        /// </summary>
        ProcessDate = ProcessTime
    }
}
