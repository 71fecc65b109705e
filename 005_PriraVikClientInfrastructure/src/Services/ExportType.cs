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
        None,
        /// <summary>The translated rows are handed back as a DataTable, not written to a file (078).</summary>
        DataTable,
        /// <summary>Names 078 (File Translator) uses for the same kinds: a simple (file) mapping, and the
        /// data source type codes it stores ("A" a data file, "B" a database, i.e. an advanced mapping).</summary>
        Simple = Basic,
        Data_file = Basic,
        Database = Advanced
    }
}
