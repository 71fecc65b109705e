/*
 * Selects which page dimension is meant, width or height.
 */
namespace PriraVik.Label.PaperLabelDesigner.Views
{
    public enum PageSizeDirection
    {
        Width,
        Height
    }
}
