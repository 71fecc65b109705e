/*
 * Declares the before-event scripting registration for shipment creation. It returns constant
 * strings, a BeforeEvent flag of true and one value description: a Shipment named shipment with an
 * empty sub-path. It keeps no state.
 */
using PriraVikBO = PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Integration;
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects.Shipping;
using System.Windows;
using PriraVik.Shipping.Integration;
using PriraVik.Client.Infrastructure.Logger;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    public class BeforeShipEvent : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            get { return "Shipping_BEFORE_CREATE_SHIPMENT_20150313"; }
        }

        public string MethodName
        {
            // The method name is BeforeCreateShipment, not the class name BeforeShipEvent; it
            // comes from this literal, not from the class.
            get { return "BeforeCreateShipment"; }
        }

        public string Name
        {
            get { return "Shipping: Before Create Shipment"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Create an array of Properties that contain the definitions of objects the user can
                // access within the C# code.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                // Bring Ship Event specific properties
                CSharpScriptProperty csharpScriptProperty = new CSharpScriptProperty();
                csharpScriptProperty.ObjectCastName = "shipment";
                csharpScriptProperty.ObjectConstantID = "Object";
                // Fully qualified, so the recorded type stays
                // PriraVik.BusinessObjects.Shipping.Shipment even with
                // PriraVik.Shipping.Integration also imported.
                csharpScriptProperty.ObjectTypeFullName = typeof(PriraVik.BusinessObjects.Shipping.Shipment).FullName;
                // Empty sub-path, whereas the shipment-and-package registration records its
                // Shipment entry under "Shipment".
                csharpScriptProperty.SubPath = "";
                properties.Add(csharpScriptProperty);

                return properties.ToArray();
            }
        }

        #endregion
    }
}
