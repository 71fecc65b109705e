namespace PriraVik.Desktop.Locator.Models
{
    /// <summary>
    /// The locator's batch handler; resolving it registers "Find Locations" as a batch item.
    /// </summary>
    public interface IHandleBatch
    {
    }
}
