/*
 * Wizard event ID that RateAction raises after rating a package.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions
{
    public static class Constants
    {
        public const string AfterRatePackageEvent = "AfterRate_A4B9AED9-4319-4E03-884F-4FF66F6DCA54";
    }
}
