/*
 * Lists the name-handling choices, each with a Description attribute that gives its display text.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.Link.ActionEvents.IO.Actions
{
    public enum AppendNameType
    {
        [Description("Do not append to name")]
        None,

        [Description("Append to start")] AppendStart,

        [Description("Append to end")] AppendEnd,

        [Description("Replace Name")] ReplaceName
    }
}
