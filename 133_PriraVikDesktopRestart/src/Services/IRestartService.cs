namespace PriraVik.Desktop.Restart.Services
{
    /// <summary>
    /// The restart service that ModuleBootstrapper registers once and resolves at module start, so its
    /// timer and event subscriptions live as long as the program.
    /// </summary>
    public interface IRestartService
    {
    }
}
