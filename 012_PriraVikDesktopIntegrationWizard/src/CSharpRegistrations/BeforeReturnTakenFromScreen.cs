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
    /// C# user routine Before event call right before a return shipment is taken from the screen
    /// </summary>
    public class BeforeReturnTakenFromScreen : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            // Differs from the plain shipment taken from screen key only by its returns suffix;
            // the two must stay distinct.
            get { return "before_shipment_taken_from_screen_returns"; }
        }

        public string MethodName
        {
            // User scripts bind to this method name.
            get { return "BeforeReturnTakenFromScreen"; }
        }

        public string Name
        {
            get { return "Shipping: Before Return Shipment Taken From Screen"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Create an array of Properties that contain the definitions of objects the user can
                // access within the C# code.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                // Return Shipment information
                CSharpScriptProperty csharpScriptProperty1 = new CSharpScriptProperty();
                // Exposed as returnShipment, while the plain taken from screen hook calls the same
                // type shipment.
                csharpScriptProperty1.ObjectCastName = "returnShipment";
                csharpScriptProperty1.ObjectConstantID = "Object";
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
