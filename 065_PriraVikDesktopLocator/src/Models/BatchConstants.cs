/*
 * Holds two fixed string identifiers as public compile-time constants, so referencing code embeds
 * their values directly.
 */
namespace PriraVik.Desktop.Locator.Models
{
    public static class BatchConstants
    {
        public const string LOCATOR_BATCH = "FDXLocator5A9BA66C-D7F6-46BD-8787-9FD29EAF13E6";

        public const string BATCH_GROUPING_ID = "LocatorGroup_607A825F-A620-4EF6-AE27-79B9A3A26280";
    }
}
