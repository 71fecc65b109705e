/*
 * Prism event carrying one ScriptItem. The alias pins ScriptItem to the GUI Models type. The
 * payload starts with a new instance, so Script is non-null unless reassigned.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.Integration.Business;
using PriraVik.Desktop.Integration.GUI.Models;
using ScriptItem = PriraVik.Desktop.Integration.GUI.Models.ScriptItem;

namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class SaveScriptEvent : CompositePresentationEvent<SaveScriptPayload>
    {}
    public class SaveScriptPayload
    {
        public ScriptItem Script { get; set; }

        public SaveScriptPayload()
        {
            this.Script = new ScriptItem();
        }
    }
}
