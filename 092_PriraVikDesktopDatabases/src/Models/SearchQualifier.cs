/*
 * Five match operators for a search, numbered 0 to 4, each with display text in a Description
 * attribute.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.Databases.Models
{
    public enum SearchQualifier
    {
        [Description("=")]Equal=0,
        [Description("≠")]NotEqual=1,
        [Description("Starts With")] StartsWith = 2,
        [Description("Ends With")] EndsWith = 3,
        [Description("Contains")] Contains = 4
    }
}
