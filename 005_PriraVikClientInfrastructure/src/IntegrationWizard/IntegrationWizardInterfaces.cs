namespace PriraVik.Client.Infrastructure.IntegrationWizard
{
    #region namespaces

    using System;
    using System.Collections.Generic;

    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Client.Infrastructure.Services;

    using Microsoft.Practices.Prism.Events;
    using Unity;

    #endregion

    /// <summary>
    /// A step in the event, logic and action chain. It may change Values. ProceedSet reports
    /// whether it sets the proceed flag.
    /// </summary>
    public interface IAction
    {
        string Description { get; }

        Type SettingType { get; }

        Type ControlForEditing { get; }

        /// <summary>
        /// Values is passed by ref, so the action can change it or replace it for the steps that
        /// follow.
        /// </summary>
        void ApplyAction(ref Dictionary<string, object> Values, object persistedSettings);

        Type ObjectType { get; }

        bool ProceedSet { get; }
    }


    /// <summary>
    /// Used to close the form when saving objects
    /// </summary>
    public interface IEditingEventType
    {
        Type ObjectType { get; set; }

        string EventName { get; set; }
    }

    /// <summary>
    /// Creates an event that the system will fire upon an 
    /// external event being fired
    /// </summary>
    public interface IEvent
    {
        /// <summary>
        /// A trigger for the chain. EventFired decides from Values and the stored settings whether
        /// the chain starts.
        /// </summary>
        string Description { get; }

        Type SettingType { get; }

        Type ControlForEditing { get; }

        /// <summary>
        /// When true, the item cannot be configured without ControlForEditing.
        /// </summary>
        bool ControlForEditingRequired { get; }

        string ListeningID { get; }

        bool EventFired(Dictionary<string, object> Values, object persistedSettings);

        Type ActingObjectType { get; }

        string Group { get; }

        string SubGroup { get; }

        string ImagePackPath { get; }
    }

    /// <summary>
    /// This allows you to create new events on the quick create form
    /// </summary>
    public interface IEventQuickCreate
    {
        void CreateEventMapping(int integrationParentID);

        string Description { get; }
    }

    /// <summary>
    /// Allows you to create new actions that are available for use with the Event-Logic-Actions Editor
    /// </summary>
    public interface IIntegrationActionsForEvent
    {
        /// <summary>
        /// Full type names of the events this action may be attached to.
        /// </summary>
        string[] AllowedEventFullTypeName { get; }
    }

    /// <summary>
    /// Allows you to create new Events that are available for use with the Event Editor
    /// </summary>
    public interface IIIntegrationLogicForEvent
    {
        string[] AllowedEventFullTypeName { get; }
    }

    /// <summary>
    /// Used to return descriptions to enable filtering the events for easier management in the form
    /// </summary>
    public interface IIntegrationDescriptions
    {
        string Description { get; }

        string[] Keywords { get; }

        string Name { get; }
    }

    /// <summary>
    /// Allows you to plug into the Integration Wizard's configuration screen
    /// </summary>
    public interface IIntegrationWizardConfigItem
    {
        string Name { get; }

        void Show();

        string ImagePackPath { get; }
    }

    /// <summary>
    /// Stores the events in the "Wizard"
    /// </summary>
    public interface IIntegrationWizardEventCollection
    {
        void Add(EventItem item);

        void Remove(string id);

        EventItem[] Items { get; }
    }

    /// <summary>
    /// Helper to control loop in traversing event/logic/action waterfall
    /// </summary>
    public interface IIntegrationWizardProceedStatus
    {
        /// <summary>
        /// When false, the loop through the chain stops.
        /// </summary>
        bool Status { get; set; }
    }

    /// <summary>
    /// Shared memory between the events and logic functions.
    /// </summary>
    public interface IIntegrationWizardSharedMemory
    {
        void ClearMemory();

        /// <summary>
        /// Values are kept per register until ClearMemory is called.
        /// </summary>
        void SetMemory(SharedMemoryKey key, object value);

        object GetValue(SharedMemoryKey key);

        string MemoryAsString();
    }

    /// <summary>
    /// Used to control the logic in the waterfall of events.
    /// </summary>
    public interface ILogicItem
    {
        /// <summary>
        /// A logic step. When ProcessLogicEvent returns false, the chain is expected to stop for
        /// this path.
        /// </summary>
        string Description { get; }

        Type SettingType { get; }

        Type ControlForEditing { get; }

        Type EditingType { get; }

        bool ProcessLogicEvent(ref Dictionary<string, object> Values, object persistedSettings);
    }

    /// <summary>
    /// The editing control for one sub-item. DatabaseID is null until the sub-item has been saved.
    /// </summary>
    public interface ISubItemControl
    {
        Type ItemType { get; }

        object Item { get; set; }

        string ValidationErrors { get; }

        int? DatabaseID { get; set; }

        int? EventParentID { get; set; }

        SubItemType SubItemType { get; }

        string Name { get; set; }

        void Show();
    }

    public interface IVisualizeEventFlow
    {
        string Name { get; set; }

        object ControlForEditing { get; set; }
    }

    public static class LogName
    {
        public const string Name = "Integration Wizard GUI";
    }

    /// <summary>
    /// The shared memory keys for Event parameter passing.
    /// </summary>
    public enum SharedMemoryKey
    {
        Register1 = 1,

        Register2 = 2,

        Register3 = 3,

        Register4 = 4,

        Register5 = 5,

        Register6 = 6,

        Register7 = 7,

        Register8 = 8,

        Register9 = 9,

        Register10 = 10,

        Register11 = 11,

        Register12 = 12,

        Register13 = 13,

        Register14 = 14,

        Register15 = 15,

        Register16 = 16,

        Register17 = 17,

        Register18 = 18,

        Register19 = 19,

        Register20 = 20,

        Register21 = 21,

        Register22 = 22,

        Register23 = 23,

        Register24 = 24,

        Register25 = 25,

        Register26 = 26,

        Register27 = 27,

        Register28 = 28,

        Register29 = 29,

        Register30 = 30,

        Register31 = 31,

        Register32 = 32,

        Register33 = 33,

        Register34 = 34,

        Register35 = 35,

        Register36 = 36,

        Register37 = 37,

        Register38 = 38,

        Register39 = 39,

        Register40 = 40,

        Register41 = 41,

        Register42 = 42,

        Register43 = 43,

        Register44 = 44,

        Register45 = 45,

        Register46 = 46,

        Register47 = 47,

        Register48 = 48,

        Register49 = 49,

        Register50 = 50
    }

    /// <summary>
    /// Event Sub Item Join type based on the ORDER BY ASC on the GUI that the "previous event" is indicated by, determines the join type.
    /// </summary>
    public enum SubItemJoinType
    {
        /// <summary>
        /// This item is And joined with the previous item
        /// </summary>
        And,

        /// <summary>
        /// This item is Or joined with the previous item
        /// </summary>
        Or,

        /// <summary>
        /// There is no previous event, so no joining
        /// </summary>
        None,
        // The names the writers use stand for the join they mean: AND, Continue (written for And)
        // and Default (the default join) are And; OR and NOT (written for Or) are Or; the rest are
        // set on items that join nothing (listeners, actions, a single or stand-alone item) and
        // are None.
        AND = And,
        Continue = And,
        Default = And,
        OR = Or,
        NOT = Or,
        NONE = None,
        NA = None,
        StandAlone = None,
        Single = None,
        Begin = None,
        Binary = None,
        Hard = None,
        Insert = None,
        Action = None,
        AutoAdd = None,
        Any = None,
        Bypass = None,
        Client = None,
        Field = None,
        Immediately = None,
        MergeEvent = None,
    }

    /// <summary>
    /// The type of sub-item this is
    /// </summary>
    public enum SubItemType
    {
        /// <summary>
        /// None marks an item that is not an event, a logic step or an action.
        /// </summary>
        Event,

        Logic,

        Action,

        None,
        // The names the writers use stand for the kind they mean, so that the editor (049) and the
        // provider (062) file each item: listeners and an event's own settings (Setting,
        // SubControl, Trigger) are Event; logic items, conditions and filters are Logic; actions
        // and their settings and scripts are Action.
        LISTENER = Event,
        Listener = Event,
        EventListener = Event,
        EventTypeListener = Event,
        Trigger = Event,
        Setting = Event,
        SubControl = Event,
        LOGIC = Logic,
        LogicItem = Logic,
        LogicHandler = Logic,
        LogicSetting = Logic,
        LogicGroup = Logic,
        ObjectLogic = Logic,
        DataLogic = Logic,
        CustomSharpScriptLogic = Logic,
        Condition = Logic,
        Filter = Logic,
        FireEventWhenCondition = Logic,
        Mapping = Logic,
        ACTION = Action,
        ActionItem = Action,
        ActionSetting = Action,
        CustomSharpScriptAction = Action,
        FieldAction = Action,
        CallIntegration = Action,
        Immediate = Action,
        ItemScript = Action,
        ScriptItem = Action,
    }
}
