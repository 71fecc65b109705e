/*
 * Declares the before-event scripting registration for processing a return shipment. It returns
 * constant event, method and display strings, a BeforeEvent flag of true, and one value
 * description for a user C# routine: a Shipment named shipment. The class holds no state and
 * rebuilds its description list on every read of Properties.
 */
using PriraVikBO = PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Integration;
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects.Track;
using System.Windows;
using PriraVik.Client.Infrastructure.Logger;

using PriraVik.Shipping.Integration;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    /// <summary>
    /// C# user routine Before event call right before a Shipping Process Return Shipment call
    /// </summary>
    public class BeforeProcessReturnShipment : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            // The key names CREATE_RETURN_SHIPMENT, while MethodName and Name speak of processing;
            // the key is this literal, whatever the wording of the other two.
            get { return "Shipping_BEFORE_CREATE_RETURN_SHIPMENT_20150313"; }
        }

        public string MethodName
        {
            get { return "BeforeProcessReturnShipment"; }
        }

        public string Name
        {
            get { return "Shipping: Before Process Return Shipment"; }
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
                // Written fully qualified, so the recorded Shipment type does not depend on the
                // several namespaces imported above.
                csharpScriptProperty1.ObjectTypeFullName = typeof(PriraVik.BusinessObjects.Shipping.Shipment).FullName;
                // An empty sub-path, unlike the label-print registration, which uses "shipment"
                // for its Shipment entry.
                csharpScriptProperty1.SubPath = "";
                properties.Add(csharpScriptProperty1);

                return properties.ToArray();
            }
        }

        #endregion
    }
}
