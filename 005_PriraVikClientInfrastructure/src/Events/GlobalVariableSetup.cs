/*
 * Declares a clear event with a string payload and three Prism events whose bool payload sets the
 * visibility of the menu bar, the quick links or the tabs.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class GlobalClearEvent : CompositePresentationEvent<string>
    {
    }

    public class SetMenuBarVisiblity : CompositePresentationEvent<bool>
    {
    }

    public class SetQuickLinksVisiblity : CompositePresentationEvent<bool>
    {
    }

    public class SetTabsVisiblity : CompositePresentationEvent<bool>
    {
    }

}
