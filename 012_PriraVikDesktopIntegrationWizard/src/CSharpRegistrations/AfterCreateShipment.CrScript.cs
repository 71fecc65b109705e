/*
 * Registers the after-create-shipment hook: a script action item with fixed identity strings and a
 * Properties getter listing four inputs, one Shipment and three strings naming the user, computer
 * and group. The descriptor list matches AfterCreateReturnShipment entry for entry; only
 * EventListeningID, MethodName and Name differ. Properties creates a new array on every read.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System;
    using System.Collections.Generic;
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Shipping.Integration;
    using System.Windows;

    public class AfterCreateShipment : ICSharpScriptActionItem
    {
        public bool BeforeEvent => false;

        public string EventListeningID => "Shipping_AFTER_CREATE_SHIPMENT_20150313";

        /// <summary>
        /// MethodName equals the class name here, but that is not true of every registration in
        /// this set, so the two must be checked separately when editing.
        /// </summary>
        public string MethodName => "AfterCreateShipment";

        public string Name => "Shipping: After Create Shipment";

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Each descriptor sets four fields: the cast name, the constant ID Object, the
                // full type name and the SubPath; no other fields are set.
                List<CSharpScriptProperty> returnList = new List<CSharpScriptProperty>();
                CSharpScriptProperty shipmentProperty = new CSharpScriptProperty();
                shipmentProperty.ObjectCastName = "shipment";
                shipmentProperty.ObjectConstantID = "Object";
                shipmentProperty.ObjectTypeFullName = typeof(Shipment).FullName;
                shipmentProperty.SubPath = "shipment";
                returnList.Add(shipmentProperty);

                CSharpScriptProperty userNameProperty = new CSharpScriptProperty();
                userNameProperty.ObjectCastName = "userName";
                userNameProperty.ObjectConstantID = "Object";
                userNameProperty.ObjectTypeFullName = typeof(string).FullName;
                userNameProperty.SubPath = "UserName";
                returnList.Add(userNameProperty);

                CSharpScriptProperty computerNameProperty = new CSharpScriptProperty();
                computerNameProperty.ObjectCastName = "computerName";
                computerNameProperty.ObjectConstantID = "Object";
                computerNameProperty.ObjectTypeFullName = typeof(string).FullName;
                computerNameProperty.SubPath = "ComputerName";
                returnList.Add(computerNameProperty);

                CSharpScriptProperty groupNameProperty = new CSharpScriptProperty();
                groupNameProperty.ObjectCastName = "groupName";
                groupNameProperty.ObjectConstantID = "Object";
                groupNameProperty.ObjectTypeFullName = typeof(string).FullName;
                groupNameProperty.SubPath = "GroupName";
                returnList.Add(groupNameProperty);

                // Returns four descriptors: shipment, userName, computerName, groupName.
                return returnList.ToArray();
            }
        }
    }
}
