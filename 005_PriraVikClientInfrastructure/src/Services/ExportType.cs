namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Level of export.
    /// </summary>
    public enum ExportType
    {
        Basic,
        Advanced,
        /// <summary>No data source picked yet (088's TranslationItem starts with it).</summary>
        None
    }
}
