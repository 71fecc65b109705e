/*
 * Declares the script action item for the event after validation is applied. It passes the
 * shipment under "Object" and a ValidationResponse, cast as results, under "VALIDATION_RESPONSE".
 * BeforeEvent returns false.
 */
using System.Collections.Generic;
using PriraVik.Languages.Resources;
using PriraVik.Client.Infrastructure.Integration;

namespace PELVAVIO.Shipping.BusinessObjects.LinkCSharp
{
    public class AfterValidationAppliedLinkCSharp : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return false; }
        }

        public string EventListeningID
        {
            get { return "PELVAVIO_AFTER_VALIDATION_APPLIED"; }
        }

        public string Name
        {
            get { return Resources.Link_Event_AFTER_VALIDATION_APPLIED; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                // The local is reassigned to a new instance before the second entry. Reusing it
                // would make both list slots point at one object that ends with the results
                // values.
                CSharpScriptProperty property = new CSharpScriptProperty();
                property.ObjectCastName = "shipment";
                property.ObjectConstantID = "Object";
                property.ObjectTypeFullName = typeof(Shipment).FullName;
                property.SubPath = "";
                properties.Add(property);

                property = new CSharpScriptProperty();
                property.ObjectCastName = "results";
                property.ObjectConstantID = "VALIDATION_RESPONSE";
                // ValidationResponse's FullName ties the entry to that type, so moving or renaming
                // the type updates the string at compile time.
                property.ObjectTypeFullName = typeof(ValidationResponse).FullName;
                property.SubPath = "";
                properties.Add(property);

                return properties.ToArray();
            }
        }

        public string MethodName
        {
            get { return typeof(AfterValidationAppliedLinkCSharp).Name; }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
