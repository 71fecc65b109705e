/*
 * Defines one shared string constant, CellDevider, of two characters.
 */
namespace PriraVik.Desktop.LargeBatch
{
    public static class Constants
    {
        public const string CellDevider = "⊄⊅";
    }
}
