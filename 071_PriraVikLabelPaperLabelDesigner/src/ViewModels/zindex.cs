/*
 * Two stacking targets for an item: behind everything or in front.
 */
namespace PriraVik.Label.PaperLabelDesigner.ViewModels
{
    public enum zindex
    {
        back,
        front
    }
}
