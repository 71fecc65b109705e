/*
 * Item actions the designer can raise, with NONE meaning no action.
 */
namespace PriraVik.Label.PaperLabelDesigner.ViewModels
{
    public enum EventType
    {
        SendToBack,
        SendToFront,
        Delete,
        Edit,
        SnapToGrid,
        NONE
    }
}
