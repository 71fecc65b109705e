using Microsoft.Practices.Prism.Events;

namespace PriraVik.Label.PaperLabelDesigner.Events
{
    /// <summary>
    /// Event to save profile. Payload of event contains the name of the profile
    /// </summary>
    /// 
    public class SaveProfileEvent : CompositePresentationEvent<string> { }
}
