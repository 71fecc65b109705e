/*
 * Declares the script action item for the event after a shipment is sent to a screen. Its one
 * variable, screenName, is a string under the ID "Object", so the value under "Object" here is a
 * screen name, not a shipment.
 */
using System.Collections.Generic;
using PriraVik.Languages.Resources;
using PriraVik.Client.Infrastructure.Integration;

namespace PELVAVIO.Shipping.BusinessObjects.LinkCSharp
{
    public class AfterSentToScreenLinkCSharp : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return false; }
        }

        public string EventListeningID
        {
            get { return "PELVAVIO_AFTER_SHIPMENT_SENT_TO_SCREEN"; }
        }

        public string Name
        {
            get { return Resources.Link_Event_AFTER_SHIPMENT_SENT_TO_SCREEN; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                CSharpScriptProperty property = new CSharpScriptProperty();
                property.ObjectCastName = "screenName";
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
            // MethodName follows the class name through typeof and reads
            // "AfterSentToScreenLinkCSharp".
            get { return typeof(AfterSentToScreenLinkCSharp).Name; }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
