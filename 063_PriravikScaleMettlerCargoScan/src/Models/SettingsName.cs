namespace Priravik.Scale.Mettler.CargoScan.Models
{
    /*
     * This class is used to store a constant value of our Settings name (which is the name that the Settings will be persisted by)
     */
    public static class SettingsName
    {
        /// <summary>
        /// The name under which the settings are persisted.
        /// </summary>
        public const string Name = "Priravik.Scale.Mettler.CargoScan Settings";

    }
}
