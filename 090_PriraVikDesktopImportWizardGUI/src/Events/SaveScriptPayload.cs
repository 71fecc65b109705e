/*
 * The payload type of SaveScriptEvent. The constructor creates an empty ScriptItem, so Script
 * starts out non-null.
 */
using PriraVik.Desktop.ImportWizard.GUI.Models;

namespace PriraVik.Desktop.ImportWizard.GUI.Events
{
    public class SaveScriptPayload
    {
        public ScriptItem Script { get; set; }

        public SaveScriptPayload()
        {
            Script = new ScriptItem();
        }
    }
}
