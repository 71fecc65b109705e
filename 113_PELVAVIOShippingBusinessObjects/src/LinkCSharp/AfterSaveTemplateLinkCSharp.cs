/*
 * Declares the script action item for the event after a template is saved. It exposes three
 * variables: the shipment under "Object", the template name as a string under "TEMPLATE_NAME", and
 * the template ID as an int under "TEMPLATE_ID". Each read of Properties rebuilds all three
 * entries from scratch.
 */
using System.Collections.Generic;
using PriraVik.Languages.Resources;
using PriraVik.Client.Infrastructure.Integration;

namespace PELVAVIO.Shipping.BusinessObjects.LinkCSharp
{
    public class AfterSaveTemplateLinkCSharp : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return false; }
        }

        public string EventListeningID
        {
            get { return "PELVAVIO_AFTER_SAVE_TEMPLATE"; }
        }

        public string Name
        {
            get { return Resources.Link_Event_AFTER_SAVE_TEMPLATE; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Entries are appended in a fixed order, with the name before the ID. A consumer
                // reading by index sees shipment, templateName and templateID at 0, 1 and 2.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                CSharpScriptProperty property;
                property = new CSharpScriptProperty();
                property.ObjectCastName = "shipment";
                property.ObjectConstantID = "Object";
                property.ObjectTypeFullName = typeof(Shipment).FullName;
                property.SubPath = "";
                properties.Add(property);

                // Each entry gets its own new instance. Reusing one object would make all three
                // slots the same entry, holding whatever values were set last.
                property = new CSharpScriptProperty();
                property.ObjectCastName = "templateName";
                property.ObjectConstantID = "TEMPLATE_NAME";
                property.ObjectTypeFullName = typeof(string).FullName;
                property.SubPath = "";
                properties.Add(property);

                property = new CSharpScriptProperty();
                property.ObjectCastName = "templateID";
                property.ObjectConstantID = "TEMPLATE_ID";
                // typeof(int).FullName gives "System.Int32", the runtime name of the C# int type.
                property.ObjectTypeFullName = typeof(int).FullName;
                property.SubPath = "";
                properties.Add(property);

                return properties.ToArray();
            }
        }

        public string MethodName
        {
            get { return typeof(AfterSaveTemplateLinkCSharp).Name; }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
