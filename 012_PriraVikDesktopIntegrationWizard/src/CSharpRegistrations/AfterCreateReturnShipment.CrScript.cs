/*
 * Registers the after-create-return-shipment hook as an ICSharpScriptActionItem whose identity
 * members are constant strings and whose Properties getter describes four inputs: the Shipment and
 * the user, computer and group name strings. Unlike the confirm hook it carries no reply
 * descriptor. Each get allocates a new list and new descriptors, so nothing is shared between
 * calls.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System;
    using System.Collections.Generic;
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Shipping.Integration;
    using System.Windows;

    public class AfterCreateReturnShipment : ICSharpScriptActionItem
    {
        public bool BeforeEvent => false;

        public string EventListeningID => "Shipping_AFTER_CREATE_RETURN_SHIPMENT_20150313";

        public string MethodName => "AfterCreateReturnShipment";

        public string Name => "Shipping: After Create Return Shipment";

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> returnList = new List<CSharpScriptProperty>();
                CSharpScriptProperty shipmentProperty = new CSharpScriptProperty();
                shipmentProperty.ObjectCastName = "shipment";
                shipmentProperty.ObjectConstantID = "Object";
                // The type name comes from typeof(Shipment).FullName, not from literal text, so it
                // follows whichever imported namespace declares Shipment.
                shipmentProperty.ObjectTypeFullName = typeof(Shipment).FullName;
                shipmentProperty.SubPath = "shipment";
                returnList.Add(shipmentProperty);

                CSharpScriptProperty userNameProperty = new CSharpScriptProperty();
                userNameProperty.ObjectCastName = "userName";
                userNameProperty.ObjectConstantID = "Object";
                userNameProperty.ObjectTypeFullName = typeof(string).FullName;
                // The identity-string SubPath values start with a capital letter (UserName,
                // ComputerName, GroupName), while the object entry uses lower-case shipment.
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

                // Four entries, in insertion order.
                return returnList.ToArray();
            }
        }
    }
}
