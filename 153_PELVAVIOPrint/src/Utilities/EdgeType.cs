/*
 * Lists the four edges of a rectangle, plus All for every edge.
 */
namespace PELVAVIO.Print.Utilities
{
    public enum EdgeType
    {
        Left,
        Right,
        Top,
        Bottom,
        All
    }
}
