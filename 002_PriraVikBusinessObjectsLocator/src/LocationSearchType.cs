using System.ComponentModel;

namespace PriraVik.BusinessObjects.Locator
{
    public enum LocationSearchType
    {
        /// <summary>
        /// Every value is explicit, so reordering these members keeps their numbers.
        /// </summary>
        [Description("None")] None = 0, [Description("Phone")] NearToPhone = 1, [Description("Address")] NearToAddress = 2
    }
}
