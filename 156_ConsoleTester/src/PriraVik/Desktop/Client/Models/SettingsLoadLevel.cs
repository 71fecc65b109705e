/*
 * Settings scopes with explicit values from zero to three.
 */
namespace PriraVik.Desktop.Client.Models
{
    public enum SettingsLoadLevel
    {
        Any = 0,
        User = 1,
        Group = 2,
        Global = 3,
    }
}
