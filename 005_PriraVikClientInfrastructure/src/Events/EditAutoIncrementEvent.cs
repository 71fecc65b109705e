/*
 * Declares edit and save Prism events that share one payload holding an AutoIncrementItem and a
 * string ID.
 */
using PriraVik.DataHelper.Translation;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class EditAutoIncrementEvent : CompositePresentationEvent<EditAutoIncrementPayload>
    {
    }

    public class SaveAutoIncrementEvent : CompositePresentationEvent<EditAutoIncrementPayload>
    {
    }

    public class EditAutoIncrementPayload
    {
        public string UniqueID { get; set; }
        public AutoIncrementItem Item { get; set; }

        /// <summary>
        /// Item starts null, so a subscriber must check it before use.
        /// </summary>
        public EditAutoIncrementPayload()
        {
            UniqueID = "";
            Item = null;
        }
    }
}
