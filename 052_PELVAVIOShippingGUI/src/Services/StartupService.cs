namespace PELVAVIO.Shipping.GUI.Services
{
    /// <summary>
    /// The module's startup service: registered as the single IStartupService and resolved once
    /// while the module initializes. IStartupService names no members, and no caller uses one.
    /// </summary>
    public class StartupService : IStartupService
    {
    }
}
