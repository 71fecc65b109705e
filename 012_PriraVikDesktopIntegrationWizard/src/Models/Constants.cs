/*
 * Names for shipping event groups and their Before/After sub-groups, plus a WPF pack URI for the
 * shipping icon.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models
{
    public static class Constants
    {
        public const string EventGroupCommon = "Shipping Common";
        public const string EventGroup = "Shipping Advanced";
        public const string EventGroupHoldFile = "Shipping Hold File";
        public const string EventGroupIPD = "Shipping IPD";
        public const string EventSubGroupBefore = "Before";
        public const string EventSubGroupAfter = "After";
        /// <summary>
        /// This pack URI is resolved against the named component assembly, so renaming that
        /// assembly or moving the image breaks it.
        /// </summary>
        public const string ImagePackPath = @"/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png";

    }
}
