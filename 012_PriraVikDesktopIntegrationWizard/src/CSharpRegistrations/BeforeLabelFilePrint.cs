/*
 * Declares the before-event scripting registration for label file printing, returning constant
 * identifying strings, a BeforeEvent flag of true and three value descriptions for a user C#
 * routine. The entries are a Shipment, a ShipmentReply and a string named fileSpec, each recorded
 * by its type's full name. Unlike most registrations in this folder, every entry carries a
 * non-empty, lower-case sub-path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Shipping.Integration;
using PriraVik.Client.Infrastructure.Logger;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    /// <summary>
    /// C# user routine Before event call right before a Shipping Label File Print call
    /// </summary>
    public class BeforeLabelFilePrint : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            // Returned verbatim and not derived from any other member.
            get { return "Shipping_BEFORE_LABEL_FILE_PRINT_20170714"; }
        }

        public string MethodName
        {
            get { return "BeforeLabelFilePrint"; }
        }

        public string Name
        {
            get { return "Shipping: Before Label File Print"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Create an array of Properties that contain the definitions of objects the user can
                // access within the C# code.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                // Shipment
                CSharpScriptProperty csharpScriptProperty1 = new CSharpScriptProperty();
                csharpScriptProperty1.ObjectCastName = "shipment";
                csharpScriptProperty1.ObjectConstantID = "Object";
                // The fully qualified name fixes which Shipment type is recorded, whatever types
                // the imported namespaces contain.
                csharpScriptProperty1.ObjectTypeFullName = typeof(PriraVik.BusinessObjects.Shipping.Shipment).FullName;
                csharpScriptProperty1.SubPath = "shipment";
                properties.Add(csharpScriptProperty1);

                // shipmentReply
                CSharpScriptProperty csharpScriptProperty2 = new CSharpScriptProperty();
                csharpScriptProperty2.ObjectCastName = "shipmentReply";
                csharpScriptProperty2.ObjectConstantID = "Object";
                csharpScriptProperty2.ObjectTypeFullName = typeof(PriraVik.BusinessObjects.Shipping.ShipmentReply).FullName;
                // The sub-path "reply" is not the same word as the cast name shipmentReply, so the
                // two must be edited independently.
                csharpScriptProperty2.SubPath = "reply";
                properties.Add(csharpScriptProperty2);

                // fileSpec
                CSharpScriptProperty csharpScriptProperty3 = new CSharpScriptProperty();
                csharpScriptProperty3.ObjectCastName = "fileSpec";
                csharpScriptProperty3.ObjectConstantID = "Object";
                csharpScriptProperty3.ObjectTypeFullName = typeof(string).FullName;
                // fileSpec is typed "System.String", and its sub-path matches the cast name
                // exactly.
                csharpScriptProperty3.SubPath = "fileSpec";
                properties.Add(csharpScriptProperty3);

                // Three entries, returned as a new array on each read.
                return properties.ToArray();
            }
        }

        #endregion
    }
}
