using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.IntegrationWizard
{
    /// <summary>
    /// A Link logic item (a sub item of a Link event) was saved; the payload is its database id,
    /// or -1 when it has none. The event editor reloads its logic and action list.
    /// </summary>
    public class LogicItemSavedEvent : CompositePresentationEvent<int> { }

    /// <summary>
    /// A Link action item was saved; the payload is its database id. The event editor reloads its
    /// logic and action list.
    /// </summary>
    public class ActionItemSavedEvent : CompositePresentationEvent<int> { }
}
