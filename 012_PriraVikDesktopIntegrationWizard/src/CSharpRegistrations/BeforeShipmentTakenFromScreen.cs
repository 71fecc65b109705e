using PriraVikBO = PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Integration;
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects.Shipping;
using System.Windows;
using PriraVik.Client.Infrastructure.Logger;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    /// <summary>
    /// C# user routine Before event call right before a shipment is taken from the screen
    /// </summary>
    public class BeforeShipmentTakenFromScreen : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            // The key has no suffix; the returns variant adds one, and the two must stay distinct.
            get { return "before_shipment_taken_from_screen"; }
        }

        public string MethodName
        {
            // User scripts bind to this method name.
            get { return "BeforeShipmentTakenFromScreen"; }
        }

        public string Name
        {
            get { return "Shipping: Before Shipment Taken From Screen"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Create an array of Properties that contain the definitions of objects the user can
                // access within the C# code.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                // Shipment information
                CSharpScriptProperty csharpScriptProperty1 = new CSharpScriptProperty();
                csharpScriptProperty1.ObjectCastName = "shipment";
                csharpScriptProperty1.ObjectConstantID = "Object";
                // Shipment resolves to the business object type through the Shipping import.
                csharpScriptProperty1.ObjectTypeFullName = typeof(Shipment).FullName;
                // An empty sub path passes the whole event object to the script.
                csharpScriptProperty1.SubPath = "";
                properties.Add(csharpScriptProperty1);

                return properties.ToArray();
            }
        }

        #endregion
    }
}
