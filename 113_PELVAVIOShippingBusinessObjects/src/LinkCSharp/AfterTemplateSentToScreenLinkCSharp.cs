/*
 * Declares the script action item for the event after a template is sent to the screen. It has
 * three variables: the shipment under "Object", the template ID as an int under "TEMPLATE_ID", and
 * the template name as a string under "TEMPLATE_NAME". Each read of Properties builds a new array
 * of three new entries.
 */
using System.Collections.Generic;
using PriraVik.Languages.Resources;
using PriraVik.Client.Infrastructure.Integration;

namespace PELVAVIO.Shipping.BusinessObjects.LinkCSharp
{
    public class AfterTemplateSentToScreenLinkCSharp : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return false; }
        }

        public string EventListeningID
        {
            get { return "PELVAVIO_AFTER_TEMPLATE_SEND_TO_SCREEN"; }
        }

        public string Name
        {
            get { return Resources.Link_Event_AFTER_TEMPLATE_SEND_TO_SCREEN; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // The order is shipment, templateID, templateName at indexes 0 to 2, so here the
                // ID comes before the name.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                CSharpScriptProperty property;
                property = new CSharpScriptProperty();
                property.ObjectCastName = "shipment";
                property.ObjectConstantID = "Object";
                property.ObjectTypeFullName = typeof(Shipment).FullName;
                property.SubPath = "";
                properties.Add(property);

                // A new instance is made for each entry. Reusing one object would leave every slot
                // pointing at the same entry with the last values set.
                property = new CSharpScriptProperty();
                property.ObjectCastName = "templateID";
                property.ObjectConstantID = "TEMPLATE_ID";
                // typeof(int).FullName gives "System.Int32".
                property.ObjectTypeFullName = typeof(int).FullName;
                property.SubPath = "";
                properties.Add(property);

                property = new CSharpScriptProperty();
                property.ObjectCastName = "templateName";
                property.ObjectConstantID = "TEMPLATE_NAME";
                // typeof(string).FullName gives "System.String".
                property.ObjectTypeFullName = typeof(string).FullName;
                property.SubPath = "";
                properties.Add(property);

                return properties.ToArray();
            }
        }

        public string MethodName
        {
            get { return typeof(AfterTemplateSentToScreenLinkCSharp).Name; }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
