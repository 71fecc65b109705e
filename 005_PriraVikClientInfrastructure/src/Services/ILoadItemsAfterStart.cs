namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// A service that a module registers as a single instance and resolves at once while it
    /// initializes, so that its work starts with the program rather than on first use.
    /// </summary>
    public interface ILoadItemsAfterStart
    {
    }
}
