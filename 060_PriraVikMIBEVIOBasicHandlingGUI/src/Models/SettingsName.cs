/*
 * Holds one constant string naming the basic user profile settings.
 */
namespace PriraVik.MIBEVIO.BasicHandling.GUI.Models
{
    public  static class SettingsName
    {
        public const string Name = "Basic User Profile";
    }
}
