namespace PriraVik.Client.Infrastructure.Modules
{
    /// <summary>
    /// Published takes 0. None comes last, so it does not act as the default value.
    /// </summary>
    public enum InstalledModuleType
    {
        Published, Development, Integration, None,
        // Further names the modules use.
        DevHybrid,
        Error = None,
    }
}
