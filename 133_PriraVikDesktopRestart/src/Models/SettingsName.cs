/*
 * Names the restart settings collection that is registered and resolved in the container.
 */
namespace PriraVik.Desktop.Restart.Models
{
    public static class SettingsName
    {
        public const string Name = "Auto Restart";
   }
}
