/*
 * Declares the before-event scripting registration for shipment deletion, with the same shape as
 * the package-deletion registration: constant identifying strings, a BeforeEvent flag of true, and
 * a Properties getter listing values for a user C# routine. It exposes three entries:
 * confirmedPackage, masterTrackingNumber and openShipID. Unlike the package registration, it has
 * no trackingNumber entry. Nothing is stored, so reads can happen in any order.
 */
using PriraVik.Client.Infrastructure.Integration;
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.Logger;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    /// <summary>
    /// C# user routine to generate a BeforeDeleteShipment call from the Shipping module
    /// </summary>
    public class BeforeDeleteShipment : ICSharpScriptActionItem 
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent 
        { 
            get { return true; } 
        }

        public string EventListeningID 
        { 
            // Differs from the package-deletion key only in its SHIPMENT part, so the two
            // deletions report separate keys.
            get { return "Shipping_BEFORE_DELETE_SHIPMENT_20150313"; } 
        }

        public string MethodName 
        { 
            // Returned as a constant string. It matches the class name here, but nothing in the
            // class ties the two together.
            get { return "BeforeDeleteShipment"; } 
        }

        public string Name 
        { 
            get { return "Shipping: Before Delete Shipment"; } 
        }

        public CSharpScriptProperty[] Properties 
        {
            get
            {
                // Create an array of Properties that contain the definitions of objects the user can
                // access within the C# code.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                // Delete Shipment specific properties
                CSharpScriptProperty csharpScriptProperty1 = new CSharpScriptProperty();
                // The boolean confirmedPackage entry keeps the same cast name and sub-path as in
                // the package registration, even though this event concerns a shipment.
                csharpScriptProperty1.ObjectCastName = "confirmedPackage";
                csharpScriptProperty1.ObjectConstantID = "Object";
                csharpScriptProperty1.ObjectTypeFullName = typeof(bool).FullName;
                csharpScriptProperty1.SubPath = "ConfirmedPackage";
                properties.Add(csharpScriptProperty1);

                // Delete Shipment specific properties
                CSharpScriptProperty csharpScriptProperty2 = new CSharpScriptProperty();
                csharpScriptProperty2.ObjectCastName = "masterTrackingNumber";
                csharpScriptProperty2.ObjectConstantID = "Object";
                csharpScriptProperty2.ObjectTypeFullName = typeof(string).FullName;
                csharpScriptProperty2.SubPath = "MasterTrackingNumber";
                properties.Add(csharpScriptProperty2);

                // Delete Shipment specific properties
                CSharpScriptProperty csharpScriptProperty3 = new CSharpScriptProperty();
                csharpScriptProperty3.ObjectCastName = "openShipID";
                csharpScriptProperty3.ObjectConstantID = "Object";
                csharpScriptProperty3.ObjectTypeFullName = typeof(string).FullName;
                csharpScriptProperty3.SubPath = "OpenShipID";
                properties.Add(csharpScriptProperty3);

                // Returns a fresh three-element array on each read, in the order the entries were
                // added.
                return properties.ToArray();
            }
        }

        #endregion
    }
}
