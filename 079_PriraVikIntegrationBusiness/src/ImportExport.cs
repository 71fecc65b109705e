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
        // Further directions 049 (Link) sets and reads: a mapping that imports into the Link
        // wizard, one that does both, and an end-of-day export task.
        IMPORT_FROM_WIZARD,
        Both,
        ExportTask
    }
}
