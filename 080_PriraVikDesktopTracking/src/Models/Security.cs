namespace PriraVik.Desktop.Tracking.Models.Security
{
    /// <summary>
    /// The secured item of the Tracking module; its menu items use this key.
    /// </summary>
    public static class Menu
    {
        public const string Name = "Tracking";
        public const string Key = "Tracking_5D2A7E44-1F0B-4C51-A1E8-3C9B0E6F2A17";
    }
}
