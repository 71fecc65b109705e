/*
 * Lists the file-name filter modes, each with a Description attribute that gives its display
 * label.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.Link.ActionEvents.IO.Logic
{
    public enum FileExistsFilter
    {
        [Description("No Filter")]    None,

        [Description("Starts With")]  StartsWith,

        [Description("Ends With")]    EndsWith,

        [Description("Contains")]     Contains
    }
}
