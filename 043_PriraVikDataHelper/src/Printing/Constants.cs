/*
 * Shared printing constant: the token string LINE_BREAK, written as <LineBreak>.
 */
namespace PriraVik.DataHelper.Printing
{
    public static class Constants
    {
        #region Constants
        public const string LINE_BREAK = "<LineBreak>";
        #endregion
    }
}
