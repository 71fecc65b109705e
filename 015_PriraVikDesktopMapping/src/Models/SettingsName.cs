namespace PriraVik.Desktop.Mapping.Models
{
    /// <summary>
    /// Static Names of Module Names. 
    /// Used in Unity Configuration, and possibly in other areas of the code.
    /// </summary>
    public static class SettingsName
    {
        /// <summary>
        /// The name of the module
        /// </summary>
        public const string Name = "Example Settings";
        /// <summary>
        /// Use this constant rather than a copied literal, so every lookup matches the same string.
        /// </summary>
        public const string DocSetings = "Doc Settings";
    }
}
