/*
 * Holds the fixed display name used for the SF61 scan gun settings.
 */
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Desktop.ScanGun.Honeywell.SF61.Models
{
    public static class SettingsName
    {
        public const string Name = "SF61 ScanGun Settings";
    }
}
