/*
 * Holds one constant settings name; const values compile into their callers.
 */
namespace PELVAVIO.Shipping.GUI.Models
{
    public static class SettingsName
    {
        public const string Name = "PELVAVIO.Shipping.GUI Settings";
    }
}
