/*
 * Declares the script action item for the event before closing, with one variable, closeRequest,
 * typed by CloseRequest's FullName under "Object". BeforeEvent returns true, and the display name
 * is read from Resources.
 */
using System.Collections.Generic;
using PriraVik.Languages.Resources;
using PriraVik.Client.Infrastructure.Integration;

namespace PELVAVIO.Shipping.BusinessObjects.LinkCSharp
{
    public class BeforeCloseLinkCSharp : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            get { return "PELVAVIO_BEFORE_CLOSE"; }
        }

        public string Name
        {
            get { return Resources.Link_Event_BEFORE_CLOSE; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                // Each read creates a fresh entry, so changes a caller makes to the returned array
                // do not reach later reads.
                CSharpScriptProperty property = new CSharpScriptProperty();
                property.ObjectCastName = "closeRequest";
                property.ObjectConstantID = "Object";
                property.ObjectTypeFullName = typeof(CloseRequest).FullName;
                property.SubPath = "";
                properties.Add(property);

                return properties.ToArray();
            }
        }

        public string MethodName
        {
            // MethodName comes from typeof and reads "BeforeCloseLinkCSharp".
            get { return typeof(BeforeCloseLinkCSharp).Name; }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
