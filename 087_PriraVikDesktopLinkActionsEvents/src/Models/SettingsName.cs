/*
 * Holds one constant string, the name under which these time settings are known.
 */
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Desktop.Link.ActionsEvents.Time.Models
{
    public static class SettingsName
    {
        public const string Name = "PriraVik.Desktop.Link.ActionsEvents.Time Settings";
    }
}
