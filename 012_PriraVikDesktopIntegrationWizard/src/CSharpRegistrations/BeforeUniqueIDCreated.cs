using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Logger;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    /// <summary>
    /// C# user routine Before event call right before the Shipping module call to create a
    /// Unique Shipping ID
    /// </summary>
    public class BeforeUniqueIDCreated : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            // The key must match what the Shipping module raises before it generates a unique
            // shipment ID.
            get { return "Shipping_BEFORE_SHIPMENT_UNIQUE_ID_GENERATION_20150313"; }
        }

        public string MethodName
        {
            // The method name differs from the class name; scripts bind to this one.
            get { return "BeforeCreateShipmentID"; }
        }

        public string Name
        {
            get { return "Shipping: Before Create Shipment ID"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Create an array of Properties that contain the definitions of objects the user can
                // access within the C# code.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                // Bring Unique ID specific properties
                CSharpScriptProperty csharpScriptProperty = new CSharpScriptProperty();
                csharpScriptProperty.ObjectCastName = "newShipmentID";
                csharpScriptProperty.ObjectConstantID = "Object";
                // The event object is passed as a plain string named newShipmentID.
                csharpScriptProperty.ObjectTypeFullName = typeof(string).FullName;
                // An empty sub path passes the event object itself, not one of its members.
                csharpScriptProperty.SubPath = "";
                properties.Add(csharpScriptProperty);

                return properties.ToArray();
            }
        }

        #endregion
    }
}
