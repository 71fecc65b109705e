/*
 * Declares the script action item for the event after a screen is cleared. Its only variable,
 * moduleName, is a string under the ID "Object". Every member returns a constant or a freshly
 * built value, so the class holds no state and all instances behave the same.
 */
using System.Collections.Generic;
using PriraVik.Languages.Resources;
using PriraVik.Client.Infrastructure.Integration;

namespace PELVAVIO.Shipping.BusinessObjects.LinkCSharp
{
    public class AfterClearScreenLinkCSharp : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return false; }
        }

        public string EventListeningID
        {
            get { return "PELVAVIO_AFTER_CLEAR_SCREEN"; }
        }

        public string Name
        {
            get { return Resources.Link_Event_AFTER_CLEAR_SCREEN; }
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
            // Because MethodName comes from typeof, it reads "AfterClearScreenLinkCSharp" and
            // follows any rename of the class.
            get { return typeof(AfterClearScreenLinkCSharp).Name; }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
