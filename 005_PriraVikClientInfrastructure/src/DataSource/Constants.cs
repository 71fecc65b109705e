/*
 * Markers used in data source strings; CustomCommand itself ends with the TableFieldDivider arrow.
 */
namespace PriraVik.Client.Infrastructure.DataSource
{
    public static class Constants
    {
        public const string TableFieldDivider = "⇒";
        public const string ParameterEncloser = "^^";

        public const string CustomCommand = "Custom Command ⇒ ";

    }
}
