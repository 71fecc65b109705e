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
        /// <summary>Names 078 (File Translator) uses for the same kinds: a simple mapping, and the data
        /// source type codes it stores ("B" Database, a simple mapping kept in the setting-file store,
        /// which 078's delete and clone send to ISettingFileProvider; "A" Data_file, an advanced one).</summary>
        Simple = Basic,
        Database = Basic,
        Data_file = Advanced
    }
}
