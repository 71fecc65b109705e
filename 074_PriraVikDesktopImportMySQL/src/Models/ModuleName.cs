namespace PriraVik.Desktop.Import.MySQL.Models
{
    /// <summary>
    /// The module name definition.  We have this to make it easier to update our module name 
    /// without having to go to each and every place that gets referenced.
    /// 
    /// Since this is done as a const, we use it for modules and regions.
    /// 
    /// THIS IS EXTREMELY IMPORTANT that your module and region names match.
    /// </summary>
    public class ModuleName
    {
        /// <summary>
        /// Being const, this value is compiled into every assembly that reads it, so rebuild them
        /// all after changing it.
        /// </summary>
        public const string Name = "Import Provider MySQL";
    }
}
