namespace PriraVik.EULA.SQLProvider.Models
{
    /// <summary>
    /// The const value is compiled into callers; changing it requires rebuilding them.
    /// </summary>
    public static class ModuleName
    {
        /// <summary>
        /// The module name
        /// </summary>
        public const string Name = "EULA SQLProvider";
    }
}
