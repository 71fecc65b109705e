/*
 * Holds one arrow character used as a table column separator string.
 */
namespace PriraVik.Client.Infrastructure.Integration
{
    public static class TableColumnSeperator
    {
        public const string Seperator = "⇒";
    }
}
