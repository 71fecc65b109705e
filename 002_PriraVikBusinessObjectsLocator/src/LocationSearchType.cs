using System.ComponentModel;

namespace PriraVik.BusinessObjects.Locator
{
    public enum LocationSearchType
    {
        /// <summary>
        /// Every value is explicit, so reordering these members keeps their numbers.
        /// </summary>
        [Description("None")] None = 0, [Description("Phone")] NearToPhone = 1, [Description("Address")] NearToAddress = 2,
        // Names the engine (037) and the locator screen (065) use for the same two searches.
        ByPhone = NearToPhone, ByAddress = NearToAddress, AnyLocationByAddress = NearToAddress, NEARADDRESS = NearToAddress
    }
}
