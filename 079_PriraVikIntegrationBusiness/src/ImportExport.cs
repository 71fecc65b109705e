namespace PriraVik.Integration.Business
{
    /// <summary>
    /// None is the last member, so default(ImportExport) is Import, not None.
    /// </summary>
    public enum ImportExport
    {
        Import,
        Export,
        None,
        // Further directions 049 (Link) sets and reads: a mapping that does both keeps a value of
        // its own; one that imports into the Link wizard is Import, an end-of-day export task Export.
        Both,
        IMPORT_FROM_WIZARD = Import,
        ExportTask = Export,
    }
}
