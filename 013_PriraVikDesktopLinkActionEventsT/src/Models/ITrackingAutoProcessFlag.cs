/*
 * Shared flag that marks a tracking auto-batch run as in progress.
 */
namespace PriraVik.Desktop.Link.ActionEvents.Tracking.Models
{
    public interface ITrackingAutoProcessFlag
    {
        bool ProcessingShipments { get; set; }
    }
}
