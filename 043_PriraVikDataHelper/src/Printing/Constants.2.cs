/*
 * Holds the shared LINE_BREAK marker string for the printing code.
 */
namespace PriraVik.DataHelper.Printing
{
    public static class Constants
    {
        public const string LINE_BREAK = "<LineBreak>";
    }
}
