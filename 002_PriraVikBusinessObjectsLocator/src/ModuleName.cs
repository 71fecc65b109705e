namespace PriraVik.BusinessObjects.Locator
{
    /// <summary>
    /// //This saves the Module Display Name in a snigle place
    /// </summary>
    public static class ModuleName
    {
        /// <summary>
        /// Used as both the Prism module name and the display name, so changing it renames the
        /// module everywhere.
        /// </summary>
        public const string Name = "Locator Business Objects";
    }
}
