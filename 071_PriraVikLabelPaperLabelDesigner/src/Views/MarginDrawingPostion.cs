/*
 * Names the four margin values: top, left, width and height.
 */
namespace PriraVik.Label.PaperLabelDesigner.Views
{
    public enum MarginDrawingPostion
    {
        Top,
        Left,
        Width,
        Height
    }
}
