/*
 * Declares an after-event script action (BeforeEvent returns false) for a batch-processed
 * shipment. It hands the script five values in order: shipment, shipmentReply, userName,
 * computerName and groupName. Each value becomes a CSharpScriptProperty with a cast name, the
 * constant ID "Object", a full type name and a SubPath key. The list is rebuilt and turned into an
 * array on every read of Properties. The first four entries match AfterAddPackageToShipment's
 * except for the reply's cast name, and the fifth is a group name rather than a package index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.Integration;
using System.Windows;
using PriraVik.DataHelpers;
using PriraVik.Shipping.Integration;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    public class AfterBatch : PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem
    {
        #region IScriptActionItem Members

        public bool BeforeEvent
        {
            get { return false; }
        }

        public string EventListeningID
        {
            get { return "Shipping_AFTER_BATCH_20150313"; }
        }

        public string MethodName
        {
            // The method name is AfterBatchProcessItem, not the class name AfterBatch, so a search
            // for the class name will not find it.
            get { return "AfterBatchProcessItem"; }
        }

        public string Name
        {
            get { return "Shipping: After Batch Process Shipment"; }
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
                shipment.SubPath = "shipment";
                ScriptProperties.Add(shipment);
                CSharpScriptProperty shipmentReply = new CSharpScriptProperty();
                shipmentReply.ObjectCastName = "shipmentReply";
                shipmentReply.ObjectConstantID = "Object";
                shipmentReply.ObjectTypeFullName = typeof(PriraVik.BusinessObjects.Shipping.ShipmentReply).FullName;
                // Cast as shipmentReply but keyed by SubPath "reply", the same key the package
                // registration uses for its reply.
                shipmentReply.SubPath = "reply";
                ScriptProperties.Add(shipmentReply);
                CSharpScriptProperty userName = new CSharpScriptProperty();
                userName.ObjectCastName = "userName";
                userName.ObjectConstantID = "Object";
                userName.ObjectTypeFullName = typeof(string).FullName;
                userName.SubPath = "UserName";
                ScriptProperties.Add(userName);
                CSharpScriptProperty computerName = new CSharpScriptProperty();
                computerName.ObjectCastName = "computerName";
                computerName.ObjectConstantID = "Object";
                computerName.ObjectTypeFullName = typeof(string).FullName;
                computerName.SubPath = "ComputerName";
                ScriptProperties.Add(computerName);
                // A third string entry, typed "System.String" through typeof(string).FullName and
                // keyed "GroupName".
                CSharpScriptProperty groupName = new CSharpScriptProperty();
                groupName.ObjectCastName = "groupName";
                groupName.ObjectConstantID = "Object";
                groupName.ObjectTypeFullName = typeof(string).FullName;
                groupName.SubPath = "GroupName";
                ScriptProperties.Add(groupName);
                return ScriptProperties.ToArray();
            }
        }

        #endregion
    }
}
