/*
 * Pairs display names with stored key strings for two settings: the default sender and keeping the
 * quick-links bar open.
 */
namespace PriraVik.Desktop.Client.Profile
{
    public static class SettingsKeys
    {
        public const string DefaultSenderName = "Default Sender";
        public const string DefaultSenderKey = "DfltSndShellKey_20160711_nz";
        public const string PinQuickLinksBarName = "Quick Links: Keep Open Always";
        public const string PinQuickLinksBarKey = "QuickLinkss_20160530_nz";
    }
}
