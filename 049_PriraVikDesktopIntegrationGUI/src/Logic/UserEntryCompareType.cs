/*
 * Three comparison kinds, each with a Description holding its operator symbol: ==, != and in.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.Integration.GUI.Logic
{
    public enum UserEntryCompareType
    {
        [Description("==")]
        Equal,

        [Description("!=")]
        NotEqual,

        [Description("in")]
        Contains,
    }
}
