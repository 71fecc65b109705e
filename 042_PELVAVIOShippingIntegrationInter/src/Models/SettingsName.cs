/*
 * Exposes one constant string that names the settings.
 */
namespace PELVAVIO.Shipping.IntegrationInteraction.Models
{
    public static class SettingsName
    {
        public const string Name = "PELVAVIO.Shipping.IntegrationInteraction Settings";
    }
    
}
