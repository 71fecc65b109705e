using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Databases.Events
{

    /// <summary>
    /// Occurs when the screen data is to be cleared.
    /// </summary>
    public class ClearScreenDataEvent : CompositePresentationEvent<ClearScreenDataPayload>
    {
    }

    /// <summary>
    /// Carries no data. Only the event itself matters.
    /// </summary>
    public class ClearScreenDataPayload
    {
    }

}
