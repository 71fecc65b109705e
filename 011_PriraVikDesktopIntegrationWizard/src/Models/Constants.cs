/*
 * Fixed text that every pickup event returns for its group, subgroup and image path.
 */
namespace PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Models
{
    public static class Constants
    {
        public const string EventGroup = "Pickups";
        public const string EventSubGroupBefore = "Before";
        public const string EventSubGroupAfter = "After";

        /// <summary>
        /// This pack URI resolves inside the ShippingInteraction assembly.
        /// </summary>
        public const string ImagePackPath = "/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png";
    }
}
