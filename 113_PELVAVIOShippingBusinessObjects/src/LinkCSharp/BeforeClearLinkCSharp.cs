/*
 * Declares the script action item for the event before a screen is cleared. Its only variable,
 * moduleName, is a string under the ID "Object". BeforeEvent returns true, and every member
 * returns a constant or a freshly built value.
 */
using System.Collections.Generic;
using PriraVik.Languages.Resources;
using PriraVik.Client.Infrastructure.Integration;

namespace PELVAVIO.Shipping.BusinessObjects.LinkCSharp
{
    public class BeforeClearLinkCSharp : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            get { return "PELVAVIO_BEFORE_CLEAR_SCREEN"; }
        }

        public string Name
        {
            get { return Resources.Link_Event_BEFORE_CLEAR_SCREEN; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                CSharpScriptProperty property;
                property = new CSharpScriptProperty();
                property.ObjectCastName = "moduleName";
                property.ObjectConstantID = "Object";
                // typeof(string).FullName evaluates to "System.String".
                property.ObjectTypeFullName = typeof(string).FullName;
                property.SubPath = "";
                properties.Add(property);

                return properties.ToArray();
            }
        }

        public string MethodName
        {
            // MethodName reads "BeforeClearLinkCSharp", so it follows this class name rather than
            // the event ID.
            get { return typeof(BeforeClearLinkCSharp).Name; }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
