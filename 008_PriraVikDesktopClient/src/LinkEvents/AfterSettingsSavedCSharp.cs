/*
 * Describes a script action that runs after, not before, the settings-saved link event. It targets
 * a method named AfterSettingsSaved and uses the same listening ID as SettingsSavedEvent, taken
 * from Constants. It exposes one property: the event's object value, typed as string and named
 * settingName.
 */
using PriraVik.Client.Infrastructure.Integration;
using System.Collections.Generic;

namespace PriraVik.Desktop.Client.LinkEvents
{
    public class AfterSettingsSavedCSharp : ICSharpScriptActionItem
    {
        public bool BeforeEvent { get { return false; } }
        public string EventListeningID
        {
            get { return Constants.Event_Link_Settings_Saved; }
        }
        public string MethodName
        {
            get { return "AfterSettingsSaved"; }
        }
        public string Name
        {
            get { return "Toolbox: After Settings Saved"; }
        }
        public CSharpScriptProperty[] Properties
        {
            get
            {
                // A new list and array are built on every read, so a caller may change the
                // returned array without affecting later reads. An empty SubPath means the object
                // is mapped without any sub path.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();
                CSharpScriptProperty Property = new CSharpScriptProperty();
                Property.ObjectCastName = "settingName";
                Property.ObjectConstantID = "Object";
                Property.ObjectTypeFullName = typeof(string).FullName;
                Property.SubPath = "";
                properties.Add(Property);
                return properties.ToArray();
            }
        }
    }
}
