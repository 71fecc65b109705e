// The ids of the label model: every label item, column and stacked
// entry takes a new id from CreateID with its kind as the prefix.
using System;

namespace PriraVik.Label.PaperLabel
{
    public static class UniqueIDs
    {
        /// <summary>Prefixes that callers name through this class.</summary>
        public static class BaseIds
        {
            public const string CheckItem = "CheckItem";
        }

        /// <summary>The prefix, an underscore and a new GUID, e.g. "OvalItem_3f2a...".</summary>
        public static string CreateID(string prefix)
        {
            return prefix + "_" + Guid.NewGuid().ToString("N");
        }
    }
}
