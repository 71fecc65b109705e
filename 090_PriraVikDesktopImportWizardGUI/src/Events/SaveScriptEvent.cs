/*
 * A Prism aggregator event whose subscribers receive a SaveScriptPayload.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.ImportWizard.GUI.Events
{
    public class SaveScriptEvent : CompositePresentationEvent<SaveScriptPayload>
    {
        public SaveScriptEvent()
        {
        }
    }

    
}
