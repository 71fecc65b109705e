/*
 * Prism event whose payload names a parent event listener ID and a logic item to create; a new
 * payload holds 0 and an empty string.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Integration.Business.Events
{
    public class EditActionEventLogicEvent : CompositePresentationEvent<EditActionEventLogicPayload>
    {
    }

    public class EditActionEventLogicPayload
    {
        public int ParentEventListnerID { get; set; }

        public string LogicItemToCreate { get; set; }

        public EditActionEventLogicPayload()
        {
            ParentEventListnerID = 0;
            LogicItemToCreate = "";
        }
    }
}
