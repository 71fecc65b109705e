namespace PriraVik.Integration.Business
{
    /// <summary>
    /// None is the last member, so default(ImportExport) is Import, not None.
    /// </summary>
    public enum ImportExport
    {
        Import,
        Export,
        None
    }
}
