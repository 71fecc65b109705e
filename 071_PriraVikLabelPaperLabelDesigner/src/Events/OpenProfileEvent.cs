using Microsoft.Practices.Prism.Events;

namespace PriraVik.Label.PaperLabelDesigner.Events
{
    /// <summary>
    /// Event to open profile. Payload of event contains the name of the profile
    /// </summary>
    /// 
    public class OpenProfileEvent : CompositePresentationEvent<string> { }
}
