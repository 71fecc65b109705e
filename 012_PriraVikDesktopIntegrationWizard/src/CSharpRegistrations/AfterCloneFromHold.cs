/*
 * Declares an after-event script action (BeforeEvent returns false) for duplicating a shipment
 * from hold, passing the script a single Shipment named shipment. Properties builds a new
 * one-element array on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.Integration;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    public class AfterCloneFromHold : PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem
    {
        #region IScriptActionItem Members

        public bool BeforeEvent
        {
            get { return false; }
        }

        public string EventListeningID
        {
            // Unlike the other registrations, this key is lowercase with underscores and has no
            // numeric suffix, so it must be copied exactly.
            get { return "after_duplicate_from_hold_event"; }
        }

        public string MethodName
        {
            // The method name AfterCloneHoldItem differs from the class name.
            get { return "AfterCloneHoldItem"; }
        }

        public string Name
        {
            get { return "Shipping: After Duplicate Shipment From Hold"; }
        }

        public PriraVik.Client.Infrastructure.Integration.CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> ScriptProperties = new List<CSharpScriptProperty>();
                CSharpScriptProperty shipment = new CSharpScriptProperty();
                shipment.ObjectCastName = "shipment";
                shipment.ObjectConstantID = "Object";
                shipment.ObjectTypeFullName = typeof(PriraVik.BusinessObjects.Shipping.Shipment).FullName;
                // SubPath is empty here, whereas AfterAddPackageToShipment and AfterBatch key
                // their Shipment entry as "shipment".
                shipment.SubPath = "";
                ScriptProperties.Add(shipment);
                return ScriptProperties.ToArray();
            }
         }

        #endregion
    }
}
