namespace PriraVik.BusinessObjects.Enums
{
    /// <summary>
    /// Implicit values: the first member is 0 and All is 2.
    /// </summary>
    public enum ToolboxInstallType
    {
        PriraVik,
        PELVAVIO,
        All,
        // Further names that callers use.
        PRIRAVIK = PriraVik,
        ALL = All,
    }
}
