namespace PriraVik.Desktop.Tracking.ViewModels
{
    /// <summary>
    /// Handles the track, SPOD and notification requests other modules publish; resolving it
    /// subscribes them and registers the tracking batches.
    /// </summary>
    public interface IHandleTrackEvent
    {
    }
}
