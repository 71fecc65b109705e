namespace PriraVik.Security.Configuration.Models
{
    /// <summary>
    /// Defines the name of this module, which can then be used to identify this instance.
    /// </summary>
    public static class ModuleName
    {
        /// <summary>
        /// Const values are compiled into referencing assemblies, so rebuild those after changing
        /// this.
        /// </summary>
        public const string Name = "Security Configuration";
    }
}
