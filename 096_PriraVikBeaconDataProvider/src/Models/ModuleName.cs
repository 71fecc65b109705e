namespace PriraVik.Beacon.DataProvider.Models
{
    /// <summary>Represents the Beacon Manager DataProvider.</summary>
    public static class ModuleName
    {
        /// <summary>Gets the name of the module.</summary>
		/// <value>The name.</value>
        public const string Name = "Beacon SQL Provider";
    }
}
