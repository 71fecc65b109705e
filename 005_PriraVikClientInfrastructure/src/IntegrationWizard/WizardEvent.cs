using System;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.IntegrationWizard
{
    /// <summary>
    /// A Link event of an integration: the events it listens to, and its action and logic
    /// settings (the sub items of the event).
    /// </summary>
    public class WizardEvent
    {
        public WizardEvent()
        {
            Description = "";
            EventDescriptions = "";
            Events = new List<ListeningEventItem>();
            ActionSettings = new List<object>();
            LogicSettings = new List<object>();
        }

        public int? DatabaseID { get; set; }
        public int IntegrationID { get; set; }
        public string Description { get; set; }
        public string EventDescriptions { get; set; }
        public DateTime CreateDate { get; set; }
        public List<ListeningEventItem> Events { get; set; }
        public List<object> ActionSettings { get; set; }
        public List<object> LogicSettings { get; set; }
    }

    /// <summary>
    /// An event a Link event listens to, with its settings.
    /// </summary>
    public class ListeningEventItem
    {
        public string EventDescription { get; set; }
        public string EventListeningID { get; set; }
        public object EventSettings { get; set; }
    }

    /// <summary>
    /// An item of a Link event (an event listened to, a logic item or an action), stored with
    /// its settings object; EventID is the event it belongs to.
    /// </summary>
    public class WizardEventSubItem
    {
        public WizardEventSubItem()
        {
            Name = "";
            Description = "";
            UniqueID = Guid.NewGuid().ToString();
        }

        public int? DatabaseID { get; set; }
        public int EventID { get; set; }
        public string UniqueID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public SubItemType ItemType { get; set; }
        public SubItemJoinType JoinType { get; set; }
        public object Item { get; set; }
        public int? SortIndex { get; set; }
        /// <summary>The kind as the database stores it: ItemType's value.</summary>
        public int DatabaseItemSubType { get { return (int)ItemType; } set { ItemType = (SubItemType)value; } }
        public int SubType { get; set; }
        public string ObjectType { get; set; }
        public string ObjectXML { get; set; }
        public DateTime? InsertDate { get; set; }
        public int? UserID { get; set; }
        public int? GroupID { get; set; }
        public string IntegrationUniqueID { get; set; }
        /// <summary>The join type as the database stores it: JoinType's value.</summary>
        public int DatabaseItemJoinType { get { return (int)JoinType; } set { JoinType = (SubItemJoinType)value; } }
        public DateTime? CreateDate { get; set; }
    }


    /// <summary>
    /// An event a module publishes for Link to act on: its description and unique key, and
    /// whether it can be published from a Link action.
    /// </summary>
    public class EventItem
    {
        public string Description { get; set; }
        public string EventGUID { get; set; }
        public bool Publishable { get; set; }

        public EventItem Clone()
        {
            return (EventItem)MemberwiseClone();
        }
    }

    /// <summary>
    /// A field Link looks up, with the value to look up.
    /// </summary>
    public class WizardLookupField
    {
        public string FieldID { get; set; }
        public object LookupValue { get; set; }
    }
}
