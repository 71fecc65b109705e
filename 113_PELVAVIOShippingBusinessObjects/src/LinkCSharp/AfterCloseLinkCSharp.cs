/*
 * Declares the script action item for the event after closing, with a single variable, closeReply,
 * typed by the FullName of CloseReply under the ID "Object". The event ID is a fixed string and
 * the display name comes from Resources, so changing the resource text leaves the ID untouched.
 */
using System.Collections.Generic;
using PriraVik.Languages.Resources;
using PriraVik.Client.Infrastructure.Integration;

namespace PELVAVIO.Shipping.BusinessObjects.LinkCSharp
{
    public class AfterCloseLinkCSharp : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return false; }
        }

        public string EventListeningID
        {
            get { return "PELVAVIO_AFTER_CLOSE"; }
        }

        public string Name
        {
            get { return Resources.Link_Event_AFTER_CLOSE; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                // Each read creates a new entry, so changes a caller makes to the returned array
                // do not carry over to the next read.
                CSharpScriptProperty property = new CSharpScriptProperty();
                property.ObjectCastName = "closeReply";
                property.ObjectConstantID = "Object";
                property.ObjectTypeFullName = typeof(CloseReply).FullName;
                property.SubPath = "";
                properties.Add(property);

                return properties.ToArray();
            }
        }

        public string MethodName
        {
            get { return typeof(AfterCloseLinkCSharp).Name; }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
