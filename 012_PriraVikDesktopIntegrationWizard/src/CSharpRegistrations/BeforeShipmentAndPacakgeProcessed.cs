/*
 * Declares the before-event scripting registration for processing a shipment together with its
 * current package. It returns constant strings, a BeforeEvent flag of true and two value
 * descriptions for a user C# routine: shipment, a Shipment, and currentPackage, a Package. The
 * class keeps no state, and each read of Properties builds new entries.
 */
using PriraVik.Client.Infrastructure.Integration;
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Logger;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    /// <summary>
    /// C# user routine Before event call right before the Shipping module processes
    /// a shipment and its current package
    /// </summary>
    public class BeforeShipmentAndPacakgeProcessed : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            get { return "SHIPPING_BEFORE_SHIP_PKG_PROCESED_20150803"; }
        }

        public string MethodName
        {
            // Spelled BeforeShipmentAndPackageProcessed, while the class name spells Package
            // differently; the returned literal is what this member reports.
            get { return "BeforeShipmentAndPackageProcessed"; }
        }

        public string Name
        {
            get { return "Shipping: Before Shipment And Package Processed"; }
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
                csharpScriptProperty1.ObjectTypeFullName = typeof(Shipment).FullName;
                // Unlike most single-shipment registrations here, the sub-path is non-empty and
                // capitalised.
                csharpScriptProperty1.SubPath = "Shipment";
                properties.Add(csharpScriptProperty1);

                CSharpScriptProperty csharpScriptProperty2 = new CSharpScriptProperty();
                csharpScriptProperty2.ObjectCastName = "currentPackage";
                csharpScriptProperty2.ObjectConstantID = "Object";
                // Package is unqualified here, so it takes whichever Package the imports above
                // resolve to; the LANNEVEL registrations instead name
                // PriraVik.Shipping.Integration.Package explicitly.
                csharpScriptProperty2.ObjectTypeFullName = typeof(Package).FullName;
                // The sub-path "Package" differs from the cast name currentPackage, so the two are
                // edited independently.
                csharpScriptProperty2.SubPath = "Package";
                properties.Add(csharpScriptProperty2);

                // Two entries, shipment first, returned as a new array on each read.
                return properties.ToArray();
            }
        }

        #endregion
    }
}
