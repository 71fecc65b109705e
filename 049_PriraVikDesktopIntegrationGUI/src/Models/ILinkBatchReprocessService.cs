/*
 * Carries a Proceed flag and a received object as settable state for batch reprocessing.
 */
namespace PriraVik.Desktop.Integration.GUI.Models
{
    public interface ILinkBatchReprocessService
    {
        bool Proceed { get; set; }
        object ReceivedObject { get; set; }
    }
}
